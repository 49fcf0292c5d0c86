/*
 * Drives the game's secondary screens through the test host by clicking, scrolling and typing on
 * scene paths, then checks both on-screen text and the controller state behind it. Each test calls
 * StartGame first, so every test begins from a fresh player with 500 diamonds and 1000 coins. Give
 * takes pipe-separated four-field entries whose second and third fields are the item id and the
 * count. Time-based flows such as crafting and speed-ups are advanced by moving a build's
 * StartTime back and then running frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Backpack, crafting, speed-up, recruiting, shop, settings, rename, rewards and dialogs.</summary>
    public class ScreenTests : GameTest
    {
        /// <summary>
        /// Path of the backpack grid; the tests append [n] to reach the nth cell.
        /// </summary>
        const string Grid = "GameView/Backpack/Content/Backpack_Grid(Clone)";
        const string Detail = "GameView/SecPage/CreateDetail(Clone)/background";

        [Fact]
        public void TheBackpackShowsItemsTheirDetailAndIsRefreshedWhenOpenedAgain()
        {
            StartGame();
            Give("1-10001-3-0|1-10003-2-0");
            Click("GameView/Menu/BackpackBtn");
            // The two given stacks fill the first two cells in the order they were given. Cell 15
            // still shows a lock because a new player starts with 15 unlocked slots.
            Assert.Equal("3", Text(Grid + "[0]/Backpack_Item(Clone)/num"));
            Assert.Equal("2", Text(Grid + "[1]/Backpack_Item(Clone)/num"));
            Assert.NotNull(Host.Find(Grid + "[15]/LockBtn"));

            Click(Grid + "[0]");
            Assert.Equal("数量:3", Text("GameView/SecPage/ItemDetail(Clone)/background/num"));
            Assert.Equal("月见草", Text("GameView/SecPage/ItemDetail(Clone)/background/name"));
            Click("GameView/SecPage/ItemDetail(Clone)/close");
            Assert.Null(Host.Find("GameView/SecPage/ItemDetail(Clone)"));

            Click("GameView/Backpack/close");
            Give("1-10005-1-0");
            Click("GameView/Menu/BackpackBtn");
            // Runs a frame after reopening, before the newly given item 10005 is expected in cell
            // 2.
            Host.Frame();
            Assert.Equal("1", Text(Grid + "[2]/Backpack_Item(Clone)/num"));

            // The tabs: furniture, adventurers, then materials and other items.
            Click("GameView/Backpack/close");
            // Places a table, then long-presses it and retracts it, so the backpack's furniture
            // tab has one entry. The adventurer 150001 given next fills the second tab.
            int table = MapTests.PlaceNewPiece(20004);
            LongPress("GameView/m_Map/Furniture_" + table);
            Click("GameView/EditBar/RetractBtn");
            Give("15-150001-1-0");
            Click("GameView/Menu/BackpackBtn");
            Click("GameView/Backpack/Tab1");
            Assert.Equal("Texture/UI/CreateItem/20004", Host.Find(Grid + "/Backpack_Item(Clone)/icon").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);
            Assert.Null(Host.Find(Grid + "[1]"));
            Click("GameView/Backpack/Tab2");
            Assert.NotNull(Host.Find(Grid + "/Backpack_Item(Clone)/NPC_01(Clone)"));
            Assert.Null(Host.Find(Grid + "[1]"));
            Click("GameView/Backpack/Tab3");
            // The materials tab lists only the three held materials, in the order they were given:
            // 3 of 10001, 2 of 10003 and 1 of 10005.
            Assert.Equal(new[] { "3", "2", "1" }, Enumerable.Range(0, 3).Select(i => Text(Grid + "[" + i + "]/Backpack_Item(Clone)/num")));
            Assert.Null(Host.Find(Grid + "[3]"));
        }

        [Fact]
        public void BackpackSlotsUnlockForDiamondsAndAFullBackpackRefusesADraw()
        {
            StartGame();
            Click("GameView/Menu/BackpackBtn");
            Click(Grid + "[15]");
            // The first locked cell is 15, and unlocking it costs 50, so 500 becomes 450 diamonds
            // and the slot count goes from 15 to 16.
            Assert.Equal("是否花费50钻石解锁?", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/sure");
            Assert.Equal(16, User.getBackpackGridNum());
            Assert.Equal(450, User.getDiamond());

            // With only 10 diamonds, the 50-diamond unlock is refused and the slot count stays at
            // 16.
            User.setDiamond(10);
            Click(Grid + "[16]");
            Click("GameView/SecPage/TipsDialog(Clone)/sure");
            Assert.Equal("钻石不足", Tip());
            Assert.Equal(16, User.getBackpackGridNum());
            Click("GameView/SecPage/TipsDialog(Clone)/close");

            User.setDiamond(500);
            // Sixteen distinct keys fill all 16 slots, so a single draw has no free slot. The draw
            // is refused before any diamonds are taken.
            foreach (int key in Enumerable.Range(1000090, 16))
            {
                Backpack[key] = 1;
            }
            Click("GameView/Backpack/close");
            Click("GameView/Menu/DrawCardBtn");
            Click("GameView/DrawCard/DrawOnce");
            Assert.StartsWith("背包空位不足", Tip());
            Assert.Equal(500, User.getDiamond());

            // An entry held at zero takes no slot, so drawing it again needs one.
            Click("GameView/SecPage/TipsDialog(Clone)/close");
            Backpack[10005] = 0;
            // Fixes the next single draw to one 10005, so the test does not depend on the random
            // pick.
            ControlsBase<DrawCardControl>.Instance.setOnceReward(new Dictionary<int, int> { { 10005, 1 } });
            Click("GameView/DrawCard/DrawOnce");
            Assert.StartsWith("背包空位不足", Tip());
            Assert.Equal(500, User.getDiamond());
            Assert.Equal(0, Backpack[10005]);
        }

        static void GiveSoupMaterials(int soups)
        {
            // One soup needs two of 10002 and one of 10001, so two soups give 4 and 2.
            Give("1-10002-" + 2 * soups + "-0|1-10001-" + soups + "-0");
        }

        /// <summary>
        /// Opens the crafting screen, picks a tab and opens the recipe at that index in its list.
        /// </summary>
        static void OpenRecipe(int tab, int item)
        {
            Click("GameView/Menu/CreateBtn");
            Click("GameView/Create/Tab" + tab);
            Click("GameView/Create/Content/Create_Item(Clone)[" + item + "]");
        }

        [Fact]
        public void FoodIsCraftedFromMaterialsAndLandsInTheFoodBackpack()
        {
            StartGame();
            GiveSoupMaterials(1);
            OpenRecipe(1, 0);
            Assert.Equal("蘑菇汤", Text(Detail + "/name"));
            Assert.Equal("蘑菇 x 2", Text(Detail + "/MaterialName_1"));
            // One soup takes 40 seconds.
            Assert.Equal("所需时间:00:00:40", Text(Detail + "/time"));
            Click(Detail + "/StartCreate");
            // Starting the build consumes the materials at once, before the build is finished.
            Assert.Equal(0, Backpack[10002]);
            Assert.NotNull(Host.Find("GameView/Create/Grid_1/CreateProgress(Clone)"));

            // Moves the 40-second build's start 41 seconds back, so it is overdue. Two frames then
            // deliver the soup to the food backpack and remove the build from the list.
            ControlsBase<CreateControl>.Instance.getCreateInfoList()[0].StartTime -= 41;
            Host.Frames(2);
            Assert.Equal(1, ControlsBase<BackpackControl>.Instance.getDictFoodBackpack()[20001]);
            Assert.Empty(ControlsBase<CreateControl>.Instance.getCreateInfoList());

            // Builds started after restarts keep ids of their own.
            User.setCreateGridNum(3);
            for (int i = 0; i < 3; i++)
            {
                GiveSoupMaterials(1);
                OpenRecipe(1, 0);
                Click(Detail + "/StartCreate");
                RestartGame();
            }
            Assert.Equal(3, ControlsBase<CreateControl>.Instance.getCreateInfoList().Select(c => c.Id).Distinct().Count());
        }

        [Fact]
        public void TheQuantitySliderIsCappedByTheMaterialsHeld()
        {
            StartGame();
            GiveSoupMaterials(2);
            OpenRecipe(1, 0);
            // Scrolling the slider to its end selects the most soups the materials allow, 2 here.
            // The material need and the time scale with it: 4 mushrooms and 80 seconds (00:01:20).
            Host.Scroll(Detail + "/numBar", 1f);
            Assert.Equal("2", Text(Detail + "/num"));
            Assert.Equal("蘑菇 x 4", Text(Detail + "/MaterialName_1"));
            Assert.Equal("所需时间:00:01:20", Text(Detail + "/time"));
            // At 0.2 the slider maps back to the minimum of one soup.
            Host.Scroll(Detail + "/numBar", 0.2f);
            Assert.Equal("1", Text(Detail + "/num"));
        }

        [Fact]
        public void ShortMaterialsGiveATipForFoodAndADiamondOfferForDecorations()
        {
            StartGame();
            Give("1-10002-1-0");
            OpenRecipe(1, 0);
            Click(Detail + "/StartCreate");
            // For food, missing materials give only a tip, and no build is started.
            Assert.Equal("缺少蘑菇x1,缺少月见草x1,请前往采集!", Tip());
            Assert.Empty(ControlsBase<CreateControl>.Instance.getCreateInfoList());
            Click("GameView/SecPage/TipsDialog(Clone)/close");
            Click("GameView/SecPage/CreateDetail(Clone)/close");
            Click("GameView/Create/close");

            Give("1-10003-1-0");
            OpenRecipe(0, 0);
            Assert.Equal("木桌", Text(Detail + "/name"));
            Click(Detail + "/StartCreate");
            // The table needs pine wood 10003 and only 1 is held. Short materials for decorations
            // are offered for diamonds instead, 10 for the 2 missing here.
            Assert.Equal("缺少松木x2,是否花费10钻石补齐?", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/sure");
            GameView game = GameView.Instance;
            // Accepting the offer puts the game into edit mode to place the piece. The purchase
            // completes on ConfirmBtn: 490 diamonds, 18 coins spent and the one pine wood used.
            Assert.True(game.m_IsEditMode);
            Click("GameView/EditBar/ConfirmBtn");
            Assert.Equal(490, User.getDiamond());
            Assert.Equal(1000 - 18, User.getCoins());
            Assert.Equal(0, Backpack[10003]);
            CreateInfo building = ControlsBase<CreateControl>.Instance.getCreateInfoList()[0];
            // The door holds furniture id 1, so the table gets id 2 and is marked in the floor
            // grid at -9,0.
            Assert.Equal(2, building.Id);
            Assert.Equal(2, game.m_FloorGridData["-9,0"]);

            Click("GameView/Menu/CreateBtn");
            Assert.NotNull(Host.Find("GameView/Create/Grid_1/CreateProgress(Clone)"));
            // Moves the start back past the build's whole time, so the next frames complete the
            // furniture and remove the build from the list.
            building.StartTime -= building.Time + 1;
            Host.Frames(2);
            Assert.True(ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(2).m_IsComplete);
            Assert.Empty(ControlsBase<CreateControl>.Instance.getCreateInfoList());
        }

        [Fact]
        public void CraftSlotsUnlockInOrderAndBoundTheBuildsRunning()
        {
            StartGame();
            GiveSoupMaterials(2);
            OpenRecipe(1, 0);
            Click(Detail + "/StartCreate");
            // With one craft slot, a second build is refused while the first is running.
            Click(Detail + "/StartCreate");
            Assert.Equal("制造空间不足,请先解锁", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/close");
            Click("GameView/SecPage/CreateDetail(Clone)/close");

            // Slots unlock strictly in order: slot 3 is refused while slot 2 is locked. Unlocking
            // slot 2 costs 200, so 500 becomes 300.
            Click("GameView/Create/Grid_3/LockBtn_3");
            Assert.Equal("请先解锁前面的格子", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/close");
            Click("GameView/Create/Grid_2/LockBtn_2");
            Assert.Equal("是否花费200钻石解锁?", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/sure");
            Assert.Equal(2, User.getCreateGridNum());
            Assert.Equal(300, User.getDiamond());
            Assert.Null(Host.Find("GameView/Create/Grid_2/LockBtn_2"));
        }

        /// <summary>
        /// Starts one build of as many soups as the given materials allow, then opens the speed-up
        /// dialog of the first craft slot.
        /// </summary>
        static QuickenView OpenSpeedUp(int soups)
        {
            GiveSoupMaterials(soups);
            OpenRecipe(1, 0);
            Host.Scroll(Detail + "/numBar", 1f);
            Click(Detail + "/StartCreate");
            Click("GameView/SecPage/CreateDetail(Clone)/close");
            Click("GameView/Create/Grid_1/CreateProgress(Clone)/speedUp");
            return Host.Find("GameView/SecPage/QuickView(Clone)").GetComponent<QuickenView>();
        }

        /// <summary>
        /// The first running build, looked up again on each access so that changes made through the
        /// dialogs are seen.
        /// </summary>
        static CreateInfo Building => ControlsBase<CreateControl>.Instance.getCreateInfoList()[0];

        [Fact]
        public void SpeedUpsFinishOrShortenABuild()
        {
            StartGame();
            OpenSpeedUp(10);
            // Ten soups take 400 seconds (06:40), and finishing at once is offered for 20
            // diamonds.
            Assert.Equal("00:06:40", Text("GameView/SecPage/QuickView(Clone)/m_TxtTimeLeft"));
            Assert.Equal("20", Text("GameView/SecPage/QuickView(Clone)/diamond/m_TxtFullSpeedUpNum"));

            // The first speed-up item costs 1 diamond and adds 60 seconds to AccelerateTime.
            Click("GameView/SecPage/QuickView(Clone)/Content/quick_item(Clone)[0]/QuickenBtn");
            Assert.Equal(60, Building.AccelerateTime);
            Assert.Equal(499, User.getDiamond());

            Click("GameView/Create/Grid_1/CreateProgress(Clone)/speedUp");
            int cost = int.Parse(Text("GameView/SecPage/QuickView(Clone)/diamond/m_TxtFullSpeedUpNum"));
            // After 60 seconds are cut, about 340 seconds remain. The full cost drops to 16 or 17
            // depending on time passed, so the test reads the shown cost instead of fixing it.
            Assert.InRange(cost, 16, 17);
            Click("GameView/SecPage/QuickView(Clone)/diamond");
            Assert.Equal(499 - cost, User.getDiamond());
            Host.Frame();
            // Paying the full cost finishes the build after one frame, and all 10 soups arrive.
            Assert.Equal(10, ControlsBase<BackpackControl>.Instance.getDictFoodBackpack()[20001]);
        }

        [Fact]
        public void AFreeSpeedUpWaitsForTheLastTwoMinutesAndAnAdForItsCooldown()
        {
            StartGame();
            // Five soups take 200 seconds, far more than the two-minute window in which the free
            // speed-up works, so it is refused.
            OpenSpeedUp(5);
            Click("GameView/SecPage/QuickView(Clone)/free");
            Assert.Equal("尚未到加速时间", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/close");

            Click("GameView/SecPage/QuickView(Clone)/ad");
            // The ad speed-up cuts 20% of the 200 seconds, giving 40 seconds of AccelerateTime.
            Assert.Equal(40, Building.AccelerateTime);
            Assert.Contains("[ad] rewarded ad shown: create", Host.Log);
            Assert.Equal("加速成功,时间减少20%", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/close");
            Click("GameView/Create/Grid_1/CreateProgress(Clone)/speedUp");
            // Once used, the ad button no longer takes clicks. Calling ClickAdSpeedUp directly
            // shows the cooldown, which reads five hours or a few seconds less depending on
            // timing.
            Assert.False(Host.Click("GameView/SecPage/QuickView(Clone)/ad"));
            Host.Find("GameView/SecPage/QuickView(Clone)").GetComponent<QuickenView>().ClickAdSpeedUp();
            Host.Frame();
            Assert.Matches("^加速失败,0(5:00:00|4:59:5[0-9])后可使用广告加速.$", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/close");

            // 50 seconds elapsed plus the 40 already accelerated leave 110 seconds of the 200,
            // inside the two-minute window, so the free speed-up now succeeds and delivers all 5
            // soups.
            Building.StartTime -= 50;
            Host.Frame();

            Click("GameView/SecPage/QuickView(Clone)/free");
            Assert.Equal("加速成功", Tip());
            Host.Frame();
            Assert.Equal(5, ControlsBase<BackpackControl>.Instance.getDictFoodBackpack()[20001]);
        }

        [Fact]
        public void ADrawCostsDiamondsAndBringsMaterialsOrAnAdventurer()
        {
            StartGame();
            Click("GameView/Menu/DrawCardBtn");
            Click("GameView/DrawCard/DrawOnce");
            // One draw costs 100 diamonds and gives 10 experience. It adds one entry, both to the
            // result panel and to the empty backpack.
            Assert.Equal(400, User.getDiamond());
            Assert.Equal(10, User.getExp());
            Transform content = Host.Find("GameView/SecPage/DrawCardResult(Clone)/Content").transform;
            Assert.Equal(1, content.childCount);
            int drawn = Backpack.Keys.Single();
            Assert.Equal(1, Backpack[drawn]);
            Assert.Single(ControlsBase<DrawCardControl>.Instance.getOnceReward());
            Click("GameView/SecPage/DrawCardResult(Clone)/close");
            Assert.Null(Host.Find("GameView/SecPage/DrawCardResult(Clone)"));
        }

        [Fact]
        public void TenDrawsAlwaysHoldAnAdventurer()
        {
            StartGame();
            bool guaranteed = false;
            // Seeds 1 to 30 make the draws repeatable. Every ten-draw must hold an adventurer key,
            // 150001 or above. At least one seed must yield 150010 as the only adventurer.
            for (int seed = 1; seed <= 30; seed++)
            {
                Random.InitState(seed);
                Dictionary<int, int> rewards = ControlsBase<DrawCardControl>.Instance.randomRewards(10);
                Assert.Contains(rewards.Keys, key => key >= 150001);
                guaranteed |= rewards.ContainsKey(150010) && rewards.Keys.Count(key => key >= 150001) == 1;
            }
            Assert.True(guaranteed);
        }

        [Fact]
        public void ALevelUpShowsItsRewardsAndGrantsThemOnSure()
        {
            GameView game = StartGame();
            // A ten-draw costs the whole 900, and its experience reaches level 2. The level-up
            // reward of 20 diamonds and 200 coins is granted only when sure is clicked, so
            // diamonds read 0 until then.
            User.setDiamond(900);
            Click("GameView/Menu/DrawCardBtn");
            Click("GameView/DrawCard/DrawTen");
            Assert.Equal("Lv.2", game.m_Lv.text);
            Assert.Equal("你升级了,恭喜你获得以下物品", Text("GameView/SecPage/Reward(Clone)/content"));
            Assert.Equal("x20", Text("GameView/SecPage/Reward(Clone)/layout/Materials_Item(Clone)[0]/num"));
            Assert.Equal(0, User.getDiamond());
            Click("GameView/SecPage/Reward(Clone)/sure");
            Assert.Equal(20, User.getDiamond());
            Assert.Equal(1200, User.getCoins());
            Assert.Null(Host.Find("GameView/SecPage/Reward(Clone)"));
        }

        [Fact]
        public void RewardsReachCurrenciesMaterialsPropsAndAdventurers()
        {
            StartGame();
            int npc = ControlsBase<NpcControl>.Instance.m_NpcTag;
            // Type 28 with id 280001 adds diamonds (500 to 505), and 280002 adds coins (1000 to
            // 1007). Material id 10000 gives the count to each of the 12 materials 10001–10012.
            // Type 16 goes to the prop backpack. Type 15 creates an adventurer under the next NPC
            // tag, held in the backpack and not in the scene.
            Give("28-280001-5-0|28-280002-7-0|1-10000-2-0|16-160001-1-0|15-150001-1-0");
            Assert.Equal(505, User.getDiamond());
            Assert.Equal(1007, User.getCoins());
            Assert.All(Enumerable.Range(10001, 12), id => Assert.Equal(2, Backpack[id]));
            Assert.Equal(1, ControlsBase<BackpackControl>.Instance.getDictPropBackpack()[160001]);
            Assert.Equal(1, Backpack[npc]);
            Assert.False(ControlsBase<NpcControl>.Instance.GetNpcObj(npc).m_IsInScene);
            Assert.Contains("\"BackpackData\"", PlayerPrefs.GetString("SaveData", ""));
            // An empty string, five fields or three fields each yield null instead of entries.
            Assert.Null(ControlsBase<ItemControls>.Instance.getItemInfos(""));
            Assert.Null(ControlsBase<ItemControls>.Instance.getItemInfos("1-2-3-4-5"));
            Assert.Null(ControlsBase<ItemControls>.Instance.getItemInfos("1-10001-2"));
        }

        [Fact]
        public void TheShopDoublesOnlyTheFirstPurchaseOfAPack()
        {
            StartGame();
            Click("GameView/Menu/ShopBtn");
            // Pack 1 shows its first-purchase badge until it is bought. The first buy gives 630
            // diamonds and a repeat gives 330. Each buy is counted at index 1 of the recharge
            // record.
            Assert.NotNull(Host.Find("GameView/Shop/Content/shop_item(Clone)[1]/first"));
            Click("GameView/Shop/Content/shop_item(Clone)[1]/buy");
            Assert.Equal(500 + 30 + 600, User.getDiamond());
            Assert.Null(Host.Find("GameView/Shop/Content/shop_item(Clone)[1]/first"));
            Click("GameView/Shop/Content/shop_item(Clone)[1]/buy");
            Assert.Equal(500 + 30 + 600 + 330, User.getDiamond());
            Assert.Equal(new[] { 0, 2, 0, 0, 0, 0 }, User.getUserRecharge());
            Assert.Contains("[analytics] business RMB 30 diamond 300 shop", Host.Log);
        }

        [Fact]
        public void SettingsSwitchMusicAndSoundAndAreSaved()
        {
            StartGame();
            Click("GameView/SettingBtn");
            const string Setting = "GameView/SecPage/Setting(Clone)";
            Assert.Equal("酒馆老板", Text(Setting + "/m_UserName"));
            Assert.Equal("材料收集进度:0%", Text(Setting + "/m_MaterialSchedule"));
            // Turns both music and sound off. The music label then shows the switch-on text, and
            // effects play at volume 0.
            Click(Setting + "/music");
            Click(Setting + "/sound");
            Assert.Equal("开启", Text(Setting + "/music/m_Music"));
            Assert.False(ControlsBase<SettingControl>.Instance.getSoundState());
            AudioManager.PlayEffectAudio("B02", false, 0.6f, false);
            Assert.Equal("[audio] Audio/B02 volume 0", Host.Log.Last());
            Click(Setting + "/language");
            Assert.Equal("暂未开放", Tip());
            Click("GameView/SecPage/TipsDialog(Clone)/sure");
            Click(Setting + "/close");
            Assert.Null(Host.Find(Setting));

            // Both switches stay off after a restart, so they are read back from the save.
            RestartGame();
            Assert.False(ControlsBase<SettingControl>.Instance.getMusicState());
            Assert.False(ControlsBase<SettingControl>.Instance.getSoundState());
        }

        [Fact]
        public void TheFirstRenameIsFreeTheNextCostsDiamonds()
        {
            StartGame();
            Click("GameView/SettingBtn");
            Click("GameView/SecPage/Setting(Clone)/rename");
            const string Rename = "GameView/SecPage/ReName(Clone)";
            // The first rename shows a free price and no diamond icon, and leaves diamonds at 500.
            // The second costs 100, 500 to 400, and the old name disappears from every shown text.
            Assert.Equal("第一次免费", Text(Rename + "/m_Price"));
            Assert.Null(Host.Find(Rename + "/m_Diamond"));
            Host.Type(Rename + "/m_InputName", "小酒馆");
            Click(Rename + "/confirm");
            Assert.Equal("小酒馆", Text("GameView/SecPage/Setting(Clone)/m_UserName"));
            Assert.Equal(500, User.getDiamond());
            Click(Rename + "/close");

            Click("GameView/SecPage/Setting(Clone)/rename");
            Assert.NotNull(Host.Find(Rename + "/m_Diamond"));
            Host.Type(Rename + "/m_InputName", "大酒馆");
            Click(Rename + "/confirm");
            Assert.Equal("大酒馆", User.getName());
            Assert.Equal(400, User.getDiamond());
            Assert.DoesNotContain("小酒馆", Host.Screen());
            Click(Rename + "/close");

            // 50 diamonds is below the rename price, so the name stays unchanged.
            User.setDiamond(50);
            Click("GameView/SecPage/Setting(Clone)/rename");
            Host.Type(Rename + "/m_InputName", "没钱");
            Click(Rename + "/confirm");
            Assert.Equal("钻石不足", Tip());
            Assert.Equal("大酒馆", User.getName());
        }

        [Fact]
        public void DialogsCallBackAndClose()
        {
            StartGame();
            PopDialogControl pop = ControlsBase<PopDialogControl>.Instance;
            int sure = 0, closed = 0;
            pop.popTipsDialog("确定吗?", () => sure++, () => closed++);
            // Each pop is followed by a frame before its buttons are clicked.
            Host.Frame();
            Click("GameView/SecPage/TipsDialog(Clone)/close");
            // Close on a tips dialog runs only the close callback.
            Assert.Equal((0, 1), (sure, closed));
            Assert.Null(Host.Find("GameView/SecPage/TipsDialog(Clone)"));

            pop.popSecPageDialog("Prefab/Public/ItemDetail", "", null, () => closed++);
            Host.Frame();
            Click("GameView/SecPage/ItemDetail(Clone)/close");
            Assert.Equal(2, closed);
            pop.popSecPageDialog("Prefab/Friend/delectFriend", "", () => sure++, null);
            Host.Frame();
            Click("GameView/SecPage/delectFriend(Clone)/button");
            Assert.Equal(1, sure);
            sure = 0;

            // After two opens and one close of the loading screen, the second-page canvas holds
            // exactly one child.
            pop.OpenLoading();
            pop.OpenLoading();
            Host.Frame();
            pop.CloseLoading();
            Host.Frame();
            Assert.Equal(1, Host.Find("GameView/SecPageCanvas").transform.childCount);

            pop.popReward("28-280001-5-0|1-10001-2-0", "恭喜", () => sure++);
            Host.Frame();
            const string Panel = "GameView/TrdPageCanvas/reward(Clone)";
            Assert.Equal("恭喜", Text(Panel + "/m_Content"));
            Assert.Equal("5", Text(Panel + "/content/reward_item(Clone)[0]/num"));
            // Reward items are revealed one after another. The second count starts transparent and
            // becomes opaque, with its pickup effect, within ten frames.
            Assert.Equal(0f, Host.Find(Panel + "/content/reward_item(Clone)[1]/num").GetComponent<UnityEngine.UI.Text>().color.a);
            Host.Frames(10);
            Assert.Equal(1f, Host.Find(Panel + "/content/reward_item(Clone)[1]/num").GetComponent<UnityEngine.UI.Text>().color.a);
            Assert.NotNull(Host.Find(Panel + "/content/reward_item(Clone)[1]/get_01(Clone)"));
            Assert.Contains("[audio] Audio/Reward volume 1", Host.Log);
            // Clicking the panel runs the callback once and removes the panel.
            Click(Panel);
            Assert.Equal(1, sure);
            Assert.Null(Host.Find(Panel));
        }
    }
}
