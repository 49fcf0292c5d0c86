/*
 * Drives EventControl and StatisticControl through the event bus and their own calls, then checks
 * the host log lines with the "[audio]" or "[analytics]" prefix: sounds at scaled volume,
 * listeners added once and removed, analytics calls passed on.
 */
using Engine;
using Xunit;

namespace Game.Tests
{
    public class EventAndAnalyticsTests : GameTest
    {
        static void Dispatch(PUBLIC_EVENT_TYPE type)
        {
            EventsMgr.Instance.DispatchEvent(type.ToString(), null);
        }

        [Fact]
        public void ButtonEventsPlayTheirSoundAtSixTenthsOfTheEffectVolume()
        {
            ControlsBase<EventControl>.Instance.Init();
            AudioManager.SetEffectVolum(0.5f);

            Dispatch(PUBLIC_EVENT_TYPE.COMMON_BUTTON_CLICK);
            Dispatch(PUBLIC_EVENT_TYPE.COMMON_CLOSEBUTTON_CLICK);

            // An effect volume of 0.5 times six tenths gives 0.3; the plain click plays B02 and
            // the close click B01, in dispatch order.
            Assert.Equal(new[] { "[audio] Audio/B02 volume 0.3", "[audio] Audio/B01 volume 0.3" }, Lines("[audio]"));
        }

        [Fact]
        public void ListenersAttachOnceAndStopWhenRemoved()
        {
            ControlsBase<EventControl>.Instance.Init();
            // A second Init must not add a second listener, or the one click below would log two
            // sounds.
            ControlsBase<EventControl>.Instance.Init();
            Dispatch(PUBLIC_EVENT_TYPE.COMMON_BUTTON_CLICK);
            Assert.Single(Lines("[audio]"));

            ControlsBase<EventControl>.Instance.RemoveEventListener();
            Dispatch(PUBLIC_EVENT_TYPE.COMMON_BUTTON_CLICK);
            // After removal neither event reaches a listener, so the count stays at the one sound
            // logged earlier.
            Dispatch(PUBLIC_EVENT_TYPE.COMMON_DIALOG_OPEN);
            Assert.Single(Lines("[audio]"));
        }

        [Fact]
        public void StatisticEventsReachTheAnalyticsSdk()
        {
            ControlsBase<StatisticControl>.Instance.Init();
            // Init runs twice, yet only one "initialized" line is expected.
            ControlsBase<StatisticControl>.Instance.Init();
            ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceCoin", -50);
            ControlsBase<StatisticControl>.Instance.NewBusinessEvent("RMB", 6, "diamond", "60", "shop");

            Assert.Equal(new[]
            {
                "[analytics] initialized",
                "[analytics] design ReduceCoin -50",
                "[analytics] business RMB 6 diamond 60 shop",
            }, Lines("[analytics]"));
        }
    }
}
