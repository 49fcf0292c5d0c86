/*
 * Checks starting the game: the login flow into the game scene, a new player's starting state, and
 * that a save and restart bring back moved furniture, coins and placed adventurers.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void LoginLoadsTheGameSceneAndKeepsTheNetworkObject()
        {
            Host.LoadScene("Login");
            Host.Frame();
            Assert.True(Host.Click("MainView/m_LoginBtn"));
            Assert.Null(Host.Find("MainView/m_LoginBtn"));
            Assert.NotNull(Host.Find("MainView/m_Progeess"));
            // Clicking login swaps the button for a progress bar and sets the scene tag to 4.
            // Three frames later the login view is gone, while the game view and the network
            // object exist.
            Assert.Equal(4, Util.Singleton<SceneManager>.Instance.SceneTag);

            Host.Frames(3);
            Assert.Null(GameObject.Find("MainView"));
            Assert.NotNull(GameView.Instance);
            Assert.NotNull(NetworkMsgManager.Instance);
        }

        [Fact]
        public void ANewPlayerStartsWithTopBarHeadAndDoor()
        {
            GameView game = StartGame();

            Assert.True(Util.Singleton<LoadResManager>.Instance.m_bComplete);
            Assert.Equal(12, Util.Singleton<FileDataManager>.Instance.m_DictMaterialData.Count);
            Assert.Equal("Lv.1", game.m_Lv.text);
            Assert.Equal("1000", game.m_Coins.text);
            Assert.Equal("500", game.m_Diamond.text);
            Assert.Equal("Texture/UI/Npc/Face/Face_01", game.m_Face.overrideSprite.name);
            // A new player starts with 15 backpack slots and 1 craft slot.
            Assert.Equal(15, ControlsBase<UserBaseInfoControl>.Instance.getBackpackGridNum());
            Assert.Equal(1, ControlsBase<UserBaseInfoControl>.Instance.getCreateGridNum());

            Assert.Equal(400, game.m_FloorGridPos.Count);
            Assert.Equal(new Vector2(-9, 10), GameView.row);
            Furniture door = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(1);
            Assert.Equal(0, door.m_furnitureType);
            Assert.Same(door, Host.Find("GameView/m_Map/Furniture_1").GetComponent<Furniture>());
            // The door, furniture 1 of type 0, marks wall cells -2,0 and 1,3, but not 2,0.
            Assert.Equal(1, game.m_WallGridData["-2,0"]);
            Assert.Equal(1, game.m_WallGridData["1,3"]);
            Assert.Equal(0, game.m_WallGridData["2,0"]);
            Assert.True(File.Exists(SaveFile) || PlayerPrefs.GetString("SaveData", "") != "");
        }

        [Fact]
        public void TheSaveRestoresTheMapAndThePlayer()
        {
            GameView game = StartGame();
            LongPress("GameView/m_Map/Furniture_1");
            // Drags the door two cells left and confirms, so it ends at -4,0. After the restart,
            // wall cell -4,0 is taken and 1,0 is freed. Coins come back as 1000 − 250 = 750.
            Drag("GameView/m_Map/Furniture_1", -2, 0);
            Host.Click("GameView/EditBar/ConfirmBtn");
            ControlsBase<UserBaseInfoControl>.Instance.addCoins(-250);
            int npcId = MapTests.PlaceNewNpc();

            game = RestartGame();

            Assert.Equal("750", game.m_Coins.text);
            Furniture door = ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(1);
            Assert.Equal(new Vector2(-4, 0), door.m_InWallGridEndPos);
            Assert.Equal(1, game.m_WallGridData["-4,0"]);
            Assert.Equal(0, game.m_WallGridData["1,0"]);
            Npc npc = ControlsBase<NpcControl>.Instance.GetNpcObj(npcId);
            Assert.NotNull(Host.Find("GameView/m_Map/Npc_" + npcId));
            Assert.Equal(npcId, game.m_FloorGridData[(int)npc.m_GridEndPos.x + "," + (int)npc.m_GridEndPos.y]);
            // The reloaded adventurer keeps its floor cell, and the next tag resumes one past its
            // id.
            Assert.Equal(npcId + 1, ControlsBase<NpcControl>.Instance.m_NpcTag);
        }
    }
}
