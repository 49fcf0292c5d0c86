/*
 * Drives the map through the clicks, long presses and drags a player would use, then checks the
 * resulting grids, piece state and save. Two helpers put a new adventurer or a new decoration on
 * the map and return its id; PlaceNewNpc is internal static so the NPC screen tests can reuse it.
 * Floor, wall, rug and desktop grids are dictionaries keyed by "x,y" strings, each holding the
 * occupying id, and a vacated cell reads 0. Positions build on each other: in a fresh game the
 * first piece made from recipe 20004 lands at x -9 and the next at -7.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests : GameTest
    {
        /// <summary>An adventurer given as a reward, put on the map from the backpack.</summary>
        internal static int PlaceNewNpc()
        {
            // The tag is read before the reward event is dispatched, and that same value is passed
            // to CreateNpc and returned, so callers address the new adventurer by it, as in
            // "GameView/m_Map/Npc_" + id.
            int id = ControlsBase<NpcControl>.Instance.m_NpcTag;
            Engine.EventsMgr.Instance.DispatchEvent(HALL_EVENT_TYPE.HALL_ITEM_GET.ToString(), "15-150001-1-0");
            // A frame between steps lets each action take effect before the next call; the confirm
            // click has to find the edit bar that CreateNpc opened, or the assert fails.
            Host.Frame();
            GameView.Instance.CreateNpc(id);
            Host.Frame();
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));
            Host.Frame();
            return id;
        }

        /// <summary>A decoration started as the craft screen starts one, placed where it appears.</summary>
        internal static int PlaceNewPiece(int craftId)
        {
            CraftDataDefine craft = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(craftId);
            var materials = new Dictionary<int, int>();
            // Every material the recipe lists is added to the backpack and recorded with its
            // count, so the serialised MaterialList carries the same counts that were added.
            foreach (ItemStruct item in ControlsBase<ItemControls>.Instance.getItemInfos(craft.Materials))
            {
                materials[item.id] = item.nums;
                ControlsBase<BackpackControl>.Instance.addBackpackItem(item.id, item.nums);
            }
            ControlsBase<CreateControl>.Instance.setEditCreateInfo(new CreateInfo
            {
                Type = craftId, Time = 60, num = 1, Location = craft.WallDecor,
                MaterialList = JsonUtility.ToJson(new Serialization<int, int>(materials)),
            });
            int id = ControlsBase<FurnitureControl>.Instance.m_FurnitureTag;
            // CreateFurniture(0) is called after the create info above is set, while the retract
            // test passes an existing id to put a stored piece back; the returned id is the
            // furniture tag read just before.
            GameView.Instance.CreateFurniture(0);
            Host.Frame();
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));
            Host.Frame();
            return id;
        }

        static Furniture Piece(int id) => ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(id);

        [Fact]
        public void ADoorIsMovedByLongPressDragAndConfirm()
        {
            GameView game = StartGame();
            // Piece 1 is on the wall from the start, and a long press puts the view in edit mode
            // for it.
            LongPress("GameView/m_Map/Furniture_1");
            Assert.True(game.m_IsEditMode);
            // A one-cell drag followed by Cancel must leave the piece where it was, at (-2, 0).
            Drag("GameView/m_Map/Furniture_1", 1, 0);
            Assert.True(Host.Click("GameView/EditBar/CancelBtn"));
            Assert.Equal(new Vector2(-2, 0), Piece(1).m_InWallGridEndPos);

            LongPress("GameView/m_Map/Furniture_1");
            // Three cells right from x -2 gives x 1; the image turns green for a free spot, and
            // Confirm leaves edit mode.
            Drag("GameView/m_Map/Furniture_1", 3, 0);
            Assert.Equal(Color.green, Piece(1).GetComponent<UnityEngine.UI.Image>().color);
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));

            Assert.False(game.m_IsEditMode);
            Assert.Equal(new Vector2(1, 0), Piece(1).m_InWallGridEndPos);
            // After the move, wall key "0,0" is cleared to 0 and "4,3" holds id 1, and the new
            // position is written to the save under the PlayerPrefs key "SaveData".
            Assert.Equal(0, game.m_WallGridData["0,0"]);
            Assert.Equal(1, game.m_WallGridData["4,3"]);
            Assert.Contains("\"pos\":{\"x\":1,\"y\":0}", PlayerPrefs.GetString("SaveData", ""));
        }

        [Fact]
        public void PlacementIsRefusedOnATakenCellButAllowedOnADesktopAndForARug()
        {
            GameView game = StartGame();
            // Two pieces from the same recipe land two cells apart, at x -9 and -7; the floor
            // check further down shows the first also covers -8.
            int table = PlaceNewPiece(20004);
            int other = PlaceNewPiece(20004);
            Assert.Equal(new Vector2(-9, 0), Piece(table).m_InFloorGridEndPos);
            Assert.Equal(new Vector2(-7, 0), Piece(other).m_InFloorGridEndPos);

            LongPress("GameView/m_Map/Furniture_" + other);
            // One cell left puts the second piece at -8, over the table: Confirm is refused, edit
            // mode stays on and the image is red. Cancel returns the piece to -7 with its grid
            // cell still its own.
            Drag("GameView/m_Map/Furniture_" + other, -1, 0);
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));
            Assert.True(game.m_IsEditMode);
            Assert.Equal(Color.red, Piece(other).GetComponent<UnityEngine.UI.Image>().color);
            Assert.True(Host.Click("GameView/EditBar/CancelBtn"));
            Assert.Equal(new Vector2(-7, 0), Piece(other).m_InFloorGridEndPos);
            Assert.Equal(other, game.m_FloorGridData["-7,0"]);

            int vase = PlaceNewPiece(20005);
            Assert.Equal(new Vector2(-5, 0), Piece(vase).m_InFloorGridEndPos);
            LongPress("GameView/m_Map/Furniture_" + vase);
            // The vase starts at -5, and three cells left puts it at -8, on the table. It becomes
            // the table's child in desktop cell "1,0" (-8 minus the table's -9). The floor cell at
            // -8 stays the table's, and -5 is freed.
            Drag("GameView/m_Map/Furniture_" + vase, -3, 0);
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));
            Assert.False(game.m_IsEditMode);
            Assert.Equal(table, Piece(vase).m_fatherId);
            Assert.Equal(vase, Piece(table).m_DesktopData["1,0"]);
            Assert.Equal(table, game.m_FloorGridData["-8,0"]);
            Assert.Equal(0, game.m_FloorGridData["-5,0"]);

            // A rug lands at -9 despite the table because rugs have their own grid: "-7,1" holds
            // the rug in the rug grid and the second piece in the floor grid.
            int rug = PlaceNewPiece(20006);
            Assert.Equal(new Vector2(-9, 0), Piece(rug).m_InFloorGridEndPos);
            Assert.Equal(rug, game.m_RugGridData["-7,1"]);
            Assert.Equal(other, game.m_FloorGridData["-7,1"]);
        }

        [Fact]
        public void APressTakesThePieceOnTopAndAFloorPieceOnlyItsOwnRows()
        {
            GameView game = StartGame();
            int table = PlaceNewPiece(20004);
            LongPress("GameView/m_Map/Furniture_" + table);
            // A drag of (0, -1) moves the table from row 0 to row 1, leaving row 0 at x -9 free
            // for the chair placed next.
            Drag("GameView/m_Map/Furniture_" + table, 0, -1);
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));
            Assert.Equal(new Vector2(-9, 1), Piece(table).m_InFloorGridEndPos);
            int chair = PlaceNewPiece(20008);
            Assert.Equal(new Vector2(-9, 0), Piece(chair).m_InFloorGridEndPos);
            int vase = PlaceNewPiece(20005);
            LongPress("GameView/m_Map/Furniture_" + vase);
            Drag("GameView/m_Map/Furniture_" + vase, 0, -1);
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));
            Assert.Equal(table, Piece(vase).m_fatherId);

            // A press on the vase selects the vase, not the table under it. After Cancel, a press
            // on the chair selects the chair, so the moved table does not take presses in row 0.
            LongPress("GameView/m_Map/Furniture_" + vase);
            Assert.Equal(vase, game.m_EditId);
            Assert.True(Host.Click("GameView/EditBar/CancelBtn"));
            LongPress("GameView/m_Map/Furniture_" + chair);
            Assert.Equal(chair, game.m_EditId);
        }

        [Fact]
        public void ARetractedPieceGoesToTheBackpackAndComesBack()
        {
            GameView game = StartGame();
            int table = PlaceNewPiece(20004);
            LongPress("GameView/m_Map/Furniture_" + table);
            // RetractBtn acts on the piece chosen by the long press that opened edit mode.
            Assert.True(Host.Click("GameView/EditBar/RetractBtn"));
            Host.Frame();

            Assert.Null(Host.Find("GameView/m_Map/Furniture_" + table));
            Assert.False(Piece(table).m_IsInScene);
            // The backpack keys a retracted piece by its id plus 10000000, so the table maps to
            // one stored item, and its floor cell is cleared.
            Assert.Equal(1, ControlsBase<BackpackControl>.Instance.getDictBackpack()[10000000 + table]);
            Assert.Equal(0, game.m_FloorGridData["-9,0"]);

            // Passing the stored id puts the same piece back. Confirm drops its backpack count to
            // 0, and it now holds "-8,1".
            game.CreateFurniture(table);
            Host.Frame();
            Assert.True(Host.Click("GameView/EditBar/ConfirmBtn"));
            Assert.True(Piece(table).m_IsInScene);
            Assert.Equal(0, ControlsBase<BackpackControl>.Instance.getDictBackpack()[10000000 + table]);
            Assert.Equal(table, game.m_FloorGridData["-8,1"]);

            // Piece 1, present from the start, is not retracted: it is still in the scene after
            // RetractBtn.
            LongPress("GameView/m_Map/Furniture_1");
            Assert.True(Host.Click("GameView/EditBar/RetractBtn"));
            Assert.True(Piece(1).m_IsInScene);
        }

        [Fact]
        public void AdventurersWanderRecoverAndOpenTheirPopupOnALongPress()
        {
            GameView game = StartGame();
            int id = PlaceNewNpc();
            Npc npc = ControlsBase<NpcControl>.Instance.GetNpcObj(id);
            Vector2 start = npc.m_GridEndPos;
            // Energy is set low so the 200 frames show it recover to the rounded maximum while the
            // adventurer also moves off its start cell.
            npc.m_Energy = 3;

            Host.Frames(200);
            Assert.NotEqual(start, npc.m_GridEndPos);
            Assert.Equal(Mathf.Round(npc.m_MaxEnergy), npc.m_Energy);

            LongPress("GameView/m_Map/Npc_" + id);
            // The long press opens the popup with the adventurer's name, and the popup's CloseBtn
            // clears m_IsTouchNpc again.
            Assert.True(game.m_IsTouchNpc);
            Assert.Equal(npc.m_NpcName, Host.Find("GameView/NpcOperate/m_NpcName").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Host.Click("GameView/NpcOperate/CloseBtn"));
            Assert.False(game.m_IsTouchNpc);
        }

        [Fact]
        public void PathsGoAroundAnObstacleAndThereIsNoneWhenBoxedIn()
        {
            GameView game = StartGame();
            Npc npc = ControlsBase<NpcControl>.Instance.GetNpcObj(PlaceNewNpc());
            // The value 99 marks these cells taken, building a wall at x 2 from y 5 to 15 that the
            // straight line from (0, 10) to (4, 10) crosses.
            for (int y = 5; y <= 15; y++)
            {
                game.m_FloorGridData["2," + y] = 99;
            }

            // Count reports whether a path exists and ShowResult returns it; the path must end at
            // the goal and touch no wall cell.
            Assert.True(npc.Count(new Vector2(0, 10), new Vector3(4, 10)));
            List<Vector2> path = npc.ShowResult();
            Assert.Equal(new Vector2(4, 10), path[path.Count - 1]);
            Assert.DoesNotContain(path, p => p.x == 2 && p.y >= 5 && p.y <= 15);

            // These are the eight neighbours of the start (0, 10), diagonals included, so with all
            // of them taken Count finds no path.
            foreach (string cell in new[] { "-1,9", "0,9", "1,9", "-1,10", "1,10", "-1,11", "0,11", "1,11" })
            {
                game.m_FloorGridData[cell] = 99;
            }
            Assert.False(npc.Count(new Vector2(0, 10), new Vector3(4, 10)));
        }
    }
}
