/*
 * Exercises small library and game types one at a time: a timed task, the gold/delta split of
 * PlayerTreasure, byte order, the protocol table, grid ordering, guide records, typed local
 * storage, view opening and the clock label, each on GameTest's fresh save file and singletons.
 */
using System;
using System.Collections.Generic;
using Net;
using Proto;
using Xunit;

namespace Game.Tests
{
    public class LibraryTests : GameTest
    {
        [Fact]
        public void TimeTaskRunsItsActionAndThrowsWithoutOne()
        {
            int runs = 0;
            var task = new TimeTask { Action = () => runs++ };
            task.DoAction();
            Assert.Equal(1, runs);
            Assert.Throws<NullReferenceException>(() => new TimeTask().DoAction());
        }

        [Fact]
        public void PlayerTreasureKeepsGoldAndDeltaApart()
        {
            var t = new PlayerTreasure(1, 100, 20);
            // The asserts fit totalGold as gold plus delta: 100 + 20 = 120, then 100 + (20 - 200)
            // = -80; ChangeDeltaGold returns true even with the total below zero.
            Assert.Equal(120, t.totalGold);
            Assert.True(t.ChangeDeltaGold(-200));
            Assert.Equal(-80, t.totalGold);
            t.AddGoldByTotal(150);
            // Delta ends at 50, which is 150 minus the gold of 100, so the argument acts as the
            // new total; SetGold(10) then keeps that delta, 10 + 50 = 60.
            Assert.Equal(50, t.GetDeltaGold());
            t.SetGold(10);
            Assert.Equal(60, t.totalGold);
        }

        [Fact]
        public void ConverterSwapsToBigEndianAndBack()
        {
            // Each integer width has its bytes reversed; the floating-point cases only check that
            // two swaps give back the input.
            Assert.Equal(0x04030201, Converter.GetBigEndian(0x01020304));
            Assert.Equal((ushort)0x0201, Converter.GetBigEndian((ushort)0x0102));
            Assert.Equal(0x0807060504030201L, Converter.GetBigEndian(0x0102030405060708L));
            Assert.Equal(0x04030201u, Converter.GetBigEndian(0x01020304u));
            Assert.Equal(2.5, Converter.GetBigEndian(Converter.GetBigEndian(2.5)));
            Assert.Equal(2.5f, Converter.GetBigEndian(Converter.GetBigEndian(2.5f)));
            Assert.Equal(0x01020304, Converter.GetLittleEndian(0x01020304));
        }

        [Fact]
        public void ProtoDicKnowsNoProtocolUntilOneIsListed()
        {
            Assert.False(ProtoDic.ContainSendProtoId(1001));
            Assert.False(ProtoDic.ContainRecProtoType(typeof(ResponseMsgUserLogin)));
            Assert.Throws<ArgumentOutOfRangeException>(() => ProtoDic.GetProtoTypeByRecProtoId(1001));
        }

        [Fact]
        public void GridsSortByPathCost()
        {
            var grids = new List<Grid> { new Grid(0, 0) { f = 30 }, new Grid(1, 0) { f = 10 }, new Grid(2, 0) { f = 20 } };
            // Sort orders by f ascending: f values 10, 20, 30 belong to x 1, 2, 0.
            grids.Sort();
            Assert.Equal(new[] { 1, 2, 0 }, grids.ConvertAll(g => g.x));
        }

        [Fact]
        public void GuideRecordsAddUpAndSurviveTheirSavedForm()
        {
            GuideControl guide = ControlsBase<GuideControl>.Instance;
            guide.Init();
            guide.addGuideRecord("1-0-0-1");
            guide.addGuideRecord("1-0-0-1");
            guide.addGuideRecord("");
            // Records are counted under their first three dash-separated parts: after two adds of
            // 1-0-0-1, a last part of 2 passes and 3 does not, and another first part has none.
            Assert.True(guide.checkGuideRecord("1-0-0-2"));
            Assert.False(guide.checkGuideRecord("1-0-0-3"));
            Assert.False(guide.checkGuideRecord("2-0-0-1"));
            // A record with fewer than four parts throws IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => guide.checkGuideRecord("1-0"));

            GuideInfo saved = guide.getData();
            // Depose drops the instance, so the checks below run on a new GuideControl fed only
            // the saved GuideInfo.
            ControlsBase<GuideControl>.Depose();
            ControlsBase<GuideControl>.Instance.Init();
            ControlsBase<GuideControl>.Instance.setData(saved);
            Assert.Equal(2, ControlsBase<GuideControl>.Instance.getGuideRecord()["1-0-0"]);
            Assert.Equal(1, ControlsBase<GuideControl>.Instance.getGuideId());
        }

        [Fact]
        public void LocalDataKeepsTypedValuesAcrossARestart()
        {
            LocalDataManager data = Util.Singleton<LocalDataManager>.Instance;
            data.setStringValue("name", "酒馆");
            data.setIntValue("coins", 42);
            data.setFloatgValue("volume", 0.25f);
            data.setBoolValue("music", true);
            data.setIntValue("odd", 2);
            // Quit writes the save file and Restart drops the singletons, so the reads below come
            // from the file.
            UnityEngine.Host.Quit();
            Restart();

            data = Util.Singleton<LocalDataManager>.Instance;
            Assert.Equal("酒馆", data.getStringValue("name", ""));
            Assert.Equal(42, data.getIntValue("coins", 0));
            Assert.Equal(0.25f, data.getFloatValue("volume", 0f));
            Assert.True(data.getBoolValue("music", false));
            // An int of 2 read as a bool gives false despite the default of true; a missing key
            // gives the default, and a string key read as int gives the default 7.
            Assert.False(data.getBoolValue("odd", true));
            Assert.True(data.getBoolValue("missing", true));
            Assert.Equal(7, data.getIntValue("name", 7));
        }

        [Fact]
        public void OpenViewMakesOneViewAndShowsItAgain()
        {
            ViewBase<RewardDialogView>.OpenView("Prefab/Load/loading");
            RewardDialogView view = ViewBase<RewardDialogView>.Instance;
            Assert.Equal("loading(Clone)", view.name);
            view.gameObject.SetActive(false);
            ViewBase<RewardDialogView>.OpenView("Prefab/Load/loading");
            Assert.Same(view, ViewBase<RewardDialogView>.Instance);
            Assert.True(view.gameObject.activeSelf);

            UnityEngine.Object.Destroy(view.gameObject);
            // The frame lets the pending Destroy finish, as Unity destroys objects only after the
            // current frame; the next OpenView then builds a new view.
            UnityEngine.Host.Frame();
            ViewBase<RewardDialogView>.OpenView("Prefab/Load/loading");
            Assert.NotSame(view, ViewBase<RewardDialogView>.Instance);
        }

        [Fact]
        public void ShowTimeWritesTheClockIntoItsLabel()
        {
            var go = new UnityEngine.GameObject("clock");
            var label = go.AddComponent<UnityEngine.UI.Text>();
            go.AddComponent<ShowTime>();
            UnityEngine.Host.Frame();
            // After one frame the label holds the current time in the culture's short time format.
            Assert.Equal(DateTime.Now.ToShortTimeString(), label.text);
        }
    }
}
