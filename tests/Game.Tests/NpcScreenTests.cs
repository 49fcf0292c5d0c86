/*
 * Drives the adventurer screens through their UI: the quest choose page and progress list, the
 * info page with rename, retract and expel, dress-up for an adventurer and for the player, serving
 * food, and the guild, friend, rank and social panels. Most tests place a new adventurer with
 * Select, which reuses MapTests.PlaceNewNpc and opens its popup by long press. Clicks then follow
 * object paths, where "(Clone)" names an instantiated object and an index in brackets picks one of
 * several same-named children. Quest claims are reached by moving Running.StartTime back so the
 * quest counts as over.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quests, the NPC pages, dress-up, serving food, and the guild, friend, rank and social screens.</summary>
    public class NpcScreenTests : GameTest
    {
        /// <summary>
        /// Object paths of the quest choose page, the info page and the first row of the quest
        /// progress list.
        /// </summary>
        const string Choose = "GameView/SecPage/QuestChoose(Clone)";
        const string Info = "GameView/SecPage/NpcInfo(Clone)";
        const string Quest = "GameView/QuestProgress/Content/quest_item(Clone)";

        static Npc Npc(int id) => ControlsBase<NpcControl>.Instance.GetNpcObj(id);

        /// <summary>An adventurer on the map with its popup open.</summary>
        static Npc Select()
        {
            int id = MapTests.PlaceNewNpc();
            LongPress("GameView/m_Map/Npc_" + id);
            return Npc(id);
        }

        static void StartQuest(int area)
        {
            // Opens the choose page from the popup, picks the area at the given index, leaves the
            // time choice as the page opened it, and starts; the frame lets the page close and the
            // progress row appear.
            Click("GameView/NpcOperate/QuestBtn");
            Click(Choose + "/QuestAreaContent/QuestChooseItem(Clone)[" + area + "]/choose");
            Click(Choose + "/start");
            Host.Frame();
        }

        /// <summary>
        /// The first quest in the list, which is the one just started in the tests that use it,
        /// since each starts a single quest.
        /// </summary>
        static QuestInfo Running => ControlsBase<QuestControl>.Instance.getQuestInfoList()[0];

        [Fact]
        public void AQuestStartsFromTheAdventurersPopup()
        {
            GameView game = StartGame();
            Npc npc = Select();
            // Energy is read before starting so the 10-point cost can be checked.
            float energy = npc.m_Energy;
            Click("GameView/NpcOperate/QuestBtn");
            Assert.Equal("1分钟", Text(Choose + "/QuestTimeContent/QuestChooseItem(Clone)[0]/name"));
            Assert.Equal("山脉", Text(Choose + "/QuestAreaContent/QuestChooseItem(Clone)[2]/name"));
            // Choosing index 2 shows that area's description and moves the checkmark to it, away
            // from the first entry.
            Click(Choose + "/QuestAreaContent/QuestChooseItem(Clone)[2]/choose");
            Assert.Equal("险峻的山脉，藏着铁矿、铜矿和水晶。", Text(Choose + "/m_QuestText"));
            Assert.NotNull(Host.Find(Choose + "/QuestAreaContent/QuestChooseItem(Clone)[2]/choose/Checkmark"));
            Assert.Null(Host.Find(Choose + "/QuestAreaContent/QuestChooseItem(Clone)[0]/choose/Checkmark"));
            Click(Choose + "/start");
            Host.Frame();

            Assert.True(npc.m_IsQuest);
            Assert.Equal(energy - 10, npc.m_Energy);
            // Index 2 is stored as Area 3, one above its list position. Remaining time starts with
            // "00:00:5" because the first time entry, one minute, was selected and time has passed
            // since the start.
            Assert.Equal(3, Running.Area);
            Assert.Null(Host.Find(Choose));
            Assert.False(game.m_NpcOperate.activeSelf);
            Assert.Equal("山脉", Text(Quest + "/m_QuestArea"));
            Assert.StartsWith("剩余时间 : 00:00:5", Text(Quest + "/m_QuestTimeLeft"));
            // The adventurer's map object gains a QuestLabel child while it is on the quest.
            Assert.NotNull(Host.Find("GameView/m_Map/Npc_" + npc.m_npcID + "/QuestLabel"));
        }

        [Fact]
        public void AnAdventurerOnAQuestOrShortOfEnergyCannotStartOne()
        {
            StartGame();
            Npc npc = Select();
            Click("GameView/NpcOperate/QuestBtn");
            // Energy 9 is one short of the 10 a quest costs, so start shows the low-energy tip.
            // With 20 the start succeeds, and a second attempt for the same adventurer shows the
            // in-progress tip and leaves one quest.
            npc.m_Energy = 9;
            Click(Choose + "/start");
            Assert.Equal("精力不足", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/close");

            npc.m_Energy = 20;
            Click(Choose + "/start");
            LongPress("GameView/m_Map/Npc_" + npc.m_npcID);
            Click("GameView/NpcOperate/QuestBtn");
            Click(Choose + "/start");
            Assert.Equal("任务进行中", Tip());
            Assert.Single(ControlsBase<QuestControl>.Instance.getQuestInfoList());
        }

        [Fact]
        public void RewardsComeFromTheQuestAreaAndTheMinerSkillFavoursOre()
        {
            StartGame();
            Npc npc = Select();
            // Skills are cleared so the first draw is a baseline with no skill effect.
            npc.m_Skill.Clear();
            Click("GameView/NpcOperate/QuestBtn");
            QuestChooseView view = Host.Find(Choose).GetComponent<QuestChooseView>();
            // The quest is built by hand and passed straight to randomRewards, so nothing is
            // started; area 1 with Times 40 draws only items 10001 to 10003.
            var quest = new QuestInfo { NpcId = npc.m_npcID, Area = 1, Times = 40 };

            Dictionary<int, int> plain = view.randomRewards(quest);
            Assert.All(plain.Keys, id => Assert.InRange(id, 10001, 10003));
            // Skill 4 at level 2 keeps the total the same but raises item 10003's share by more
            // than a tenth; skill 5 at level 2 lowers that share instead.
            npc.m_Skill[4] = 2;
            Dictionary<int, int> miner = view.randomRewards(quest);
            Assert.All(miner.Keys, id => Assert.InRange(id, 10001, 10003));

            // share gives item 10003's fraction of the total, or 0 when it is absent; for example,
            // 12 of 40 gives 0.3.
            float share(Dictionary<int, int> r) => r.TryGetValue(10003, out int ore) ? (float)ore / r.Values.Sum() : 0f;
            Assert.Equal(plain.Values.Sum(), miner.Values.Sum());
            Assert.True(share(miner) > share(plain) + 0.1f, share(plain) + " -> " + share(miner));
            npc.m_Skill.Clear();
            npc.m_Skill[5] = 2;
            Dictionary<int, int> herbalist = view.randomRewards(quest);
            Assert.True(share(herbalist) < share(plain), share(plain) + " -> " + share(herbalist));
        }

        [Fact]
        public void AFinishedQuestPaysOutAndLevelsTheAdventurer()
        {
            StartGame();
            Npc npc = Select();
            // With Exp at 19, one claim brings the adventurer to level 2.
            npc.m_Exp = 19;
            float combat = npc.m_Combat, speed = npc.m_Speed;
            StartQuest(0);
            // A second adventurer is placed and selected under another name, so the reward text
            // below must name the questing adventurer rather than the one selected.
            Select().m_NpcName = "selected";
            // Moving the start back 100 seconds puts the one-minute quest past its end; two frames
            // let the row swap its speed-up button for the complete button.
            Running.StartTime -= 100;
            Host.Frames(2);
            Assert.NotNull(Host.Find(Quest + "/complete"));
            Assert.Null(Host.Find(Quest + "/quicken"));
            // The rewards are read before the claim, which removes the quest from the list.
            Dictionary<int, int> rewards = JsonUtility.FromJson<Serialization<int, int>>(Running.RewardList).ToDictionary();
            // The walker is captured before the row is destroyed. After the claim its scale is
            // zeroed and stays zero over 400 frames, so nothing left running still animates it.
            Transform walker = Host.Find(Quest).GetComponent<QuestItem>().m_Npc.transform;

            Click(Quest + "/complete");
            Assert.All(rewards, r => Assert.Equal(r.Value, Backpack[r.Key]));
            Assert.False(npc.m_IsQuest);
            Assert.Equal(2, npc.m_Level);
            Assert.Empty(ControlsBase<QuestControl>.Instance.getQuestInfoList());
            Assert.Equal("Lv.2", Text("GameView/SecPage/QuestComplete(Clone)/ExpLv"));
            Assert.Equal(npc.m_NpcName + "升级了,恭喜你获得以下物品", Text("GameView/SecPage/Reward(Clone)/content"));
            Host.Frame();
            Assert.Null(Host.Find(Quest));
            walker.localScale = Vector3.zero;
            Host.Frames(400);
            Assert.Equal(Vector3.zero, walker.localScale);
            long coins = User.getCoins();
            // Confirming the reward page adds 100 coins.
            Click("GameView/SecPage/Reward(Clone)/sure");
            Assert.Equal(coins + 100, User.getCoins());

            // Combat and speed gained on level-up are checked after a restart, so they must have
            // been saved.
            RestartGame();
            Assert.True(Npc(npc.m_npcID).m_Combat > combat);
            Assert.True(Npc(npc.m_npcID).m_Speed > speed);
        }

        [Fact]
        public void AtTheTopLevelAClaimPaysOutWithoutALevelUp()
        {
            StartGame();
            Npc npc = Select();
            // At level 10 the claim still clears the quest, but the level stays 10.
            npc.m_Level = 10;
            StartQuest(0);
            Running.StartTime -= 100;
            Host.Frames(2);
            Click(Quest + "/complete");
            Assert.Equal(10, npc.m_Level);
            Assert.Empty(ControlsBase<QuestControl>.Instance.getQuestInfoList());
        }

        [Fact]
        public void AShortQuestIsFinishedFreeFromItsSpeedUp()
        {
            StartGame();
            Select();
            StartQuest(0);
            // The speed-up page shows under a minute left, and its free button completes the quest
            // at once, so the row offers the claim.
            Click(Quest + "/quicken");
            Assert.StartsWith("00:00:5", Text("GameView/SecPage/QuickView(Clone)/m_TxtTimeLeft"));
            Click("GameView/SecPage/QuickView(Clone)/free");
            Assert.Equal("加速成功", Tip());
            Assert.True(Running.isComplete);
            Assert.NotNull(Host.Find(Quest + "/complete"));
        }

        [Fact]
        public void AClaimWaitsForBackpackSpace()
        {
            StartGame();
            Select();
            StartQuest(0);
            Running.StartTime -= 100;
            Host.Frames(2);
            // Fifteen distinct keys, 1000090 to 1000104, take up backpack places. The claim is
            // then refused with the no-space tip, and the quest and its row remain.
            foreach (int key in Enumerable.Range(1000090, 15))
            {
                Backpack[key] = 1;
            }
            Click(Quest + "/complete");
            Assert.StartsWith("背包空位不足", Tip());
            Assert.Single(ControlsBase<QuestControl>.Instance.getQuestInfoList());
            Assert.NotNull(Host.Find(Quest));
        }

        [Fact]
        public void TheInfoPageShowsDetailsRenamesAndRetracts()
        {
            GameView game = StartGame();
            Npc npc = Select();
            Click("GameView/NpcOperate/InfoBtn");
            // The page shows name, level, combat truncated to an int, and one child per skill.
            Assert.Equal(npc.m_NpcName, Text(Info + "/m_NpcName"));
            Assert.Equal("Lv.1", Text(Info + "/m_Lv"));
            Assert.Equal((int)npc.m_Combat + "", Text(Info + "/m_BattleValue"));
            Assert.Equal(npc.m_Skill.Count, Host.Find(Info + "/skills").transform.childCount);

            Click(Info + "/attribute");
            Assert.Equal("基础属性说明", Text("GameView/SecPage/Details(Clone)/title"));
            Assert.StartsWith("战力:", Text("GameView/SecPage/Details(Clone)/content/AttributeItem(Clone)[1]/attribute"));
            Click("GameView/SecPage/Details(Clone)/close");

            // Typing a new name and confirming updates the adventurer and the info page; the
            // diamond balance reads 500 afterwards.
            Click(Info + "/rename");
            Host.Type("GameView/SecPage/ReName(Clone)/m_InputName", "阿福");
            Click("GameView/SecPage/ReName(Clone)/confirm");
            Assert.Equal("阿福", npc.m_NpcName);
            Assert.Equal("阿福", Text(Info + "/m_NpcName"));
            Assert.Equal(500, User.getDiamond());
            Click("GameView/SecPage/ReName(Clone)/close");

            // Retracting puts the adventurer into the backpack under its own id and removes it
            // from the floor grid and the map.
            Click(Info + "/retract");
            Assert.False(npc.m_IsInScene);
            Assert.Equal(1, Backpack[npc.m_npcID]);
            Assert.DoesNotContain(npc.m_npcID, game.m_FloorGridData.Values);
            Assert.Null(Host.Find("GameView/m_Map/Npc_" + npc.m_npcID));
        }

        [Fact]
        public void RetractAndExpelAreRefusedOnAQuest()
        {
            StartGame();
            Npc npc = Select();
            // Setting m_IsQuest directly, with no running quest, is enough for both retract and
            // expel to show the on-quest tip; Assert.Same shows the same object is still
            // registered.
            npc.m_IsQuest = true;
            Click("GameView/NpcOperate/InfoBtn");
            Click(Info + "/retract");
            Assert.Equal(npc.m_NpcName + "正在任务中...", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/close");
            Click(Info + "/expel");
            Assert.Equal(npc.m_NpcName + "正在任务中...", Tip());
            Assert.True(npc.m_IsInScene);
            Assert.Same(npc, Npc(npc.m_npcID));
        }

        [Fact]
        public void AnExpelledAdventurerLeavesAndTakesNoMoreThanIsHeld()
        {
            GameView game = StartGame();
            Npc npc = Select();
            // One of item 10001 is given so the expel has something to take.
            Give("1-10001-1-0");
            Click("GameView/NpcOperate/InfoBtn");
            Click(Info + "/expel");
            Assert.StartsWith("是否驱逐" + npc.m_NpcName, Tip());
            // Seeding Random before the confirm makes the loss repeatable: the adventurer takes
            // one item, all that was held, leaving 0.
            Random.InitState(2);
            Click("GameView/SecPage/TipsDialog(Clone)/sure");

            Assert.Equal(npc.m_NpcName + "很生气,借着酒劲大闹了一场,你损失了下列物品", Text("GameView/SecPage/Expulsion(Clone)/content"));
            Assert.Equal("x1", Text("GameView/SecPage/Expulsion(Clone)/layout/Materials_Item(Clone)/num"));
            Assert.Equal(0, Backpack[10001]);
            // The expelled adventurer is gone from the control, the floor grid and the save.
            Assert.Null(Npc(npc.m_npcID));
            Assert.DoesNotContain(npc.m_npcID, game.m_FloorGridData.Values);
            Assert.DoesNotContain("\"Id\":" + npc.m_npcID, PlayerPrefs.GetString("SaveData", ""));
        }

        [Fact]
        public void ARecruitAfterAnExpelAndARestartTakesANewId()
        {
            StartGame();
            // Five recruits in all: four gives plus the one inside Select. One is expelled and the
            // game restarted, yet the fifth still lands in the backpack as 1000005, so no id is
            // reused.
            Give("15-150001-1-0");
            Select();
            Give("15-150001-1-0");
            Click("GameView/NpcOperate/InfoBtn");
            Click(Info + "/expel");
            Click("GameView/SecPage/TipsDialog(Clone)/sure");
            Give("15-150001-1-0");

            RestartGame();
            Give("15-150001-1-0");
            Assert.Equal(1, Backpack[1000005]);
        }

        [Fact]
        public void ARecruitAfterElevenAndTwoExpelledGetsItsChatLines()
        {
            GameView game = StartGame();
            // Eleven recruits take ids 1000001 to 1000011. The first two are placed and expelled,
            // and the twelfth recruit must still get id 1000012 and a non-empty chat list.
            for (int i = 0; i < 11; i++)
            {
                Give("15-150001-1-0");
            }
            foreach (int id in new[] { 1000001, 1000002 })
            {
                game.CreateNpc(id);
                Host.Frame();
                Click("GameView/EditBar/ConfirmBtn");
                LongPress("GameView/m_Map/Npc_" + id);
                Click("GameView/NpcOperate/InfoBtn");
                Click(Info + "/expel");
                Click("GameView/SecPage/TipsDialog(Clone)/sure");
            }
            Give("15-150001-1-0");
            Assert.NotEmpty(Npc(1000012).m_ChatList);
            Assert.Equal(1, Backpack[1000012]);
        }

        [Fact]
        public void DressUpKeepsPairedPartsTogetherAndCostsFiftyDiamonds()
        {
            StartGame();
            Npc npc = Select();
            // The outfit is cloned before and after, so later changes to npc.m_OutFit cannot alter
            // the snapshots.
            int[] before = (int[])npc.m_OutFit.Clone();
            Click("GameView/NpcOperate/InfoBtn");
            Click(Info + "/dressUp");
            const string Dress = "GameView/SecPage/DressUpView(Clone)";
            DressUpView view = Host.Find(Dress).GetComponent<DressUpView>();

            // Changing one part of a pair changes its partner: afterwards indices 2 and 3, and 4
            // and 7, end in the same two digits.
            Click(Dress + "/parts/ArmL/right");
            Click(Dress + "/parts/ShoeL/left");
            Click(Dress + "/parts/Body/palette");
            // The palette's R bar at 0.5 sets the x of m_OutfitRGB[5] to 0.5.
            Host.Scroll(Dress + "/m_Palette/m_RBar", 0.5f);
            Click(Dress + "/confirm");

            // Confirming costs 50 diamonds, taking 500 to 450; index 0 was not touched and keeps
            // its value.
            Assert.Equal(450, User.getDiamond());
            int[] after = (int[])npc.m_OutFit.Clone();
            Assert.NotEqual(before[2], after[2]);
            Assert.Equal(after[2] % 100, after[3] % 100);
            Assert.Equal(after[4] % 100, after[7] % 100);
            Assert.Equal(0.5f, npc.m_OutfitRGB[5].x);
            Assert.Equal(before[0], after[0]);

            // With 10 diamonds, fewer than the 50 needed, confirm shows the short-diamond tip and
            // index 10 keeps its value.
            User.setDiamond(10);
            Click(Dress + "/parts/Hair/right");
            Click(Dress + "/confirm");
            Assert.Equal("钻石不足", Tip());
            Assert.Equal(after[10], npc.m_OutFit[10]);
        }

        [Fact]
        public void ThePlayerDressesUpFromTheSettings()
        {
            GameView game = StartGame();
            Click("GameView/SettingBtn");
            Click("GameView/SecPage/Setting(Clone)/dressUp");
            Click("GameView/SecPage/DressUpView(Clone)/parts/Face/right");
            // Confirming a face change saves outfit index 8 as 190802 and updates the main view's
            // face. A later click without confirm changes neither the saved outfit nor the
            // settings head.
            Click("GameView/SecPage/DressUpView(Clone)/confirm");
            Assert.Equal(190802, User.getOutfit()[8]);
            Assert.Equal("Texture/UI/Npc/Face/Face_02", game.m_Face.overrideSprite.name);
            Click("GameView/SecPage/DressUpView(Clone)/parts/Face/right");
            Assert.Equal(190802, User.getOutfit()[8]);
            Assert.Equal("Texture/UI/Npc/Face/Face_02", Host.Find("GameView/SecPage/Setting(Clone)/Head/m_Face").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);
        }

        static void OpenServing(int food)
        {
            // Adds the given amount of food 20001, then opens the serving detail through the first
            // row's EatBtn.
            ControlsBase<BackpackControl>.Instance.addFoodItem(20001, food);
            Click("GameView/NpcOperate/ServerBtn");
            Click("GameView/SecPage/Server(Clone)/Content/ServerItem(Clone)/EatBtn");
        }

        [Fact]
        public void ServingFoodEarnsCoinsAndFillsTheAdventurerForSixHours()
        {
            StartGame();
            Npc npc = Select();
            const string Item = "GameView/SecPage/Server(Clone)/Content/ServerItem(Clone)";
            ControlsBase<BackpackControl>.Instance.addFoodItem(20001, 3);
            Click("GameView/NpcOperate/ServerBtn");
            // Clicking the row opens the food detail, whose FeedBtn replaces it with the serving
            // detail.
            Click(Item);
            Click("GameView/SecPage/FoodDetail(Clone)/background/FeedBtn");
            Assert.Null(Host.Find("GameView/SecPage/FoodDetail(Clone)"));
            const string Detail = "GameView/SecPage/ServerDetail(Clone)/background";
            Assert.Equal("单价: 12", Text(Detail + "/price"));
            // With three in stock, the bar at 0.7 selects 2, and confirming leaves 1 in the food
            // backpack.
            Host.Scroll(Detail + "/numBar", 0.7f);
            Assert.Equal("2", Text(Detail + "/num"));
            Click(Detail + "/ConfirmBtn");

            Assert.Equal(1, ControlsBase<BackpackControl>.Instance.getDictFoodBackpack()[20001]);
            Assert.Equal(1024, User.getCoins());
            Assert.Equal(npc.m_NpcName + "食用了蘑菇汤", Text("GameView/SecPage/ServerResult(Clone)/background/content"));
            Assert.Null(Host.Find("GameView/SecPage/ServerDetail(Clone)"));
            // The pattern accepts six hours exactly or up to ten seconds less, since time passes
            // between serving and reading; the EatBtn can no longer be clicked.
            Assert.Matches("吃饱了\n(6小时0分0|5小时59分5[0-9])秒后可再次服务$", Text("GameView/SecPage/Server(Clone)/m_Limit/m_EatTime"));
            Assert.False(Host.Click(Item + "/EatBtn"));

            // 21601 seconds is six hours (21600) plus one, so after one frame the limit panel is
            // gone.
            npc.m_EatStartTime -= 21601;
            Host.Frame();
            Assert.Null(Host.Find("GameView/SecPage/Server(Clone)/m_Limit"));
        }

        [Fact]
        public void TheServingCapFollowsTheAdventurersLevel()
        {
            StartGame();
            Npc npc = Select();
            OpenServing(30);
            // With 30 in stock, a full bar gives the level cap rather than the stock: 10 at level
            // 1 and 14 at level 3.
            Host.Scroll("GameView/SecPage/ServerDetail(Clone)/background/numBar", 1f);
            Assert.Equal("10", Text("GameView/SecPage/ServerDetail(Clone)/background/num"));
            Click("GameView/SecPage/ServerDetail(Clone)/close");
            Click("GameView/SecPage/Server(Clone)/close");

            npc.m_Level = 3;
            Click("GameView/NpcOperate/ServerBtn");
            Click("GameView/SecPage/Server(Clone)/Content/ServerItem(Clone)/EatBtn");
            Host.Scroll("GameView/SecPage/ServerDetail(Clone)/background/numBar", 1f);
            Assert.Equal("14", Text("GameView/SecPage/ServerDetail(Clone)/background/num"));
        }

        [Fact]
        public void GuildPanelsStackAndCloseBackDownTheStack()
        {
            StartGame();
            Click("GameView/Menu/GuildBtn");
            Assert.Equal("加入公会", Text("GameView/Guild/m_TipText"));
            // The join list has seven guilds, and only the first member of a guild carries the
            // president mark.
            Assert.Equal(7, Host.Find("GameView/Guild/AddGuild/Content").transform.childCount);
            Click("GameView/Guild/AddGuild/Content/guild_item(Clone)[0]");
            Assert.Equal("公会信息", Text("GameView/Guild/m_TipText"));
            Assert.NotNull(Host.Find("GameView/Guild/GuildInfo/Content/member_item(Clone)[0]/president"));
            Assert.Null(Host.Find("GameView/Guild/GuildInfo/Content/member_item(Clone)[1]/president"));
            Click("GameView/Guild/GuildInfo/join");
            // Joining opens my guild, and its settings panel replaces it. Each close then steps
            // back one panel until the guild screen is gone.
            Click("GameView/Guild/MyGuild/setting");
            Assert.Equal("变更设置", Text("GameView/Guild/m_TipText"));
            Assert.Null(Host.Find("GameView/Guild/MyGuild"));

            Click("GameView/Guild/close");
            Assert.Equal("我的公会", Text("GameView/Guild/m_TipText"));
            Click("GameView/Guild/close");
            Click("GameView/Guild/close");
            Assert.Equal("加入公会", Text("GameView/Guild/m_TipText"));
            Click("GameView/Guild/AddGuild/create");
            // The slider is set directly and a frame lets its handler run; 0.37 shows level 4.
            Host.Find("GameView/Guild/CreateGuild/m_LevelSlide").GetComponent<UnityEngine.UI.Slider>().value = 0.37f;
            Host.Frame();
            Assert.Equal("4", Text("GameView/Guild/CreateGuild/m_SlideText"));
            Click("GameView/Guild/close");
            Click("GameView/Guild/close");
            Assert.Null(Host.Find("GameView/Guild"));
        }

        [Fact]
        public void FriendsRankAndSocialScreensOpenAndClose()
        {
            StartGame();
            Click("GameView/Menu/FriendBtn");
            Assert.Equal(6, Host.Find("GameView/Friend/Content").transform.childCount);
            // Deleting the first friend through its confirm dialog leaves five; the frame lets
            // Unity finish destroying the row before children are counted.
            Click("GameView/Friend/Content/friend_item(Clone)[0]/close");
            Click("GameView/SecPage/delectFriend(Clone)/button");
            Host.Frame();
            Assert.Equal(5, Host.Find("GameView/Friend/Content").transform.childCount);
            Assert.Null(Host.Find("GameView/SecPage/delectFriend(Clone)"));
            Click("GameView/Friend/add");
            Click("GameView/SecPage/addFriend(Clone)/close");
            Click("GameView/Friend/close");
            Assert.Null(Host.Find("GameView/Friend"));

            Click("GameView/Menu/RankBtn");
            // The rank close button first returns from the apply view to the first view, and only
            // a second close shuts the screen.
            Click("GameView/Rank/FirstView/first");
            Assert.NotNull(Host.Find("GameView/Rank/ApplyView"));
            Click("GameView/Rank/close");
            Assert.NotNull(Host.Find("GameView/Rank/FirstView"));
            Click("GameView/Rank/close");
            Assert.Null(Host.Find("GameView/Rank"));

            Click("GameView/Menu/SocialBtn");
            Click("GameView/Social/close");
            Assert.Null(Host.Find("GameView/Social"));
        }
    }
}
