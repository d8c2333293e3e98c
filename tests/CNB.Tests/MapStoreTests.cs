/*
 * Tests the map-skin store: the listing order, the unlocked count, selecting the centred map, the
 * tip for a locked item, and the unlock announcement for a map that has been made ready. OpenStore
 * resets the game, routes tracked events to RecordingLogger, opens the store and sends drag-end
 * events to change which item is centred. Selection always acts on the centred item, so the drag
 * count decides what each test selects.
 */
using System.Linq;
using CNBData;
using CNBGame;
using CNBView;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace CNB.Tests
{
    public class MapStoreTests
    {
        /// <summary>
        /// Registered with NotificationCenter under the OnMapSkinChange notification; its private
        /// method carries that same name and counts each post.
        /// </summary>
        public class MapSkinObserver : MonoBehaviour
        {
            public int changes;

            private void OnMapSkinChange(NotificationCenter.Notification notification)
            {
                changes++;
            }
        }

        private static GameObject OpenStore(int centred)
        {
            Game.Reset();
            RecordingLogger.Events.Clear();
            EventLogger.Instance.AddEventLogger<RecordingLogger>();
            CNBGameDataSetting.Init();
            CNBSkinManager.Instance.Init();
            GameObject store = WindowManager.ShowView(CNBViewTypeConst.CNBMapSkinView);
            PlayerLoop.Step(0.02f);
            for (int i = 0; i < centred; i++)
            {
                // The number of drag ends decides the centred item: two leave unlocked map 102
                // centred, and one leaves locked map 103 centred, as the tests below assert.
                Game.Find(store, "Content").GetComponent<CNBScrollContent>().OnEndDrag(new PointerEventData { pressPosition = new Vector2(300, 0) });
            }
            return store;
        }

        [Fact]
        public void StoreListsMapsInOrderAndSelectsTheCentredUnlockedMap()
        {
            GameObject store = OpenStore(2);
            MapSkinObserver observer = new GameObject("observer").AddComponent<MapSkinObserver>();
            NotificationCenter.DefaultCenter.AddObserver(observer, CNBGameNotificationConst.OnMapSkinChange);
            Transform content = Game.Find(store, "Content").transform;
            Assert.Equal(new[] { "Meadow", "Desert", "Night City", "Deep Space" },
                Enumerable.Range(0, content.childCount).Select(i => Game.Text(content.GetChild(i).gameObject, "Name")));
            // On a fresh start, two of the four listed maps count as unlocked.
            Assert.Equal("2/4", Game.Text(store, "UnlockNum"));

            // Selecting an unlocked centred map sets the current id and saves it, posts one change
            // notification, logs a click and then a select, and closes the store.
            Game.Click(store, "SelectBtn");
            PlayerLoop.Step(0.02f);
            Assert.Equal(102, CNBDataMananger.Instance.CurrentMapSkinID);
            Assert.Equal(102, PlayerPrefs.GetInt("CNB_CURRENT_MAP_SKIN"));
            Assert.Equal(1, observer.changes);
            Assert.Equal(new[] { "background_page action click102", "background_page action select_102" }, RecordingLogger.Events);
            Assert.False(WindowManager.GetView(CNBViewTypeConst.CNBMapSkinView));
        }

        [Fact]
        public void LockedSelectOnlyLogsAndOnlyTheCentredItemOpensItsTip()
        {
            GameObject store = OpenStore(1);
            Transform content = Game.Find(store, "Content").transform;
            // Child 0 is not centred, so tapping it opens no tip; only the centred child 1 opens
            // one.
            content.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.False(WindowManager.GetView(CNBViewTypeConst.CNBUnlockTipView));
            content.GetChild(1).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.Equal("Reach level 5", Game.Text(WindowManager.GetView(CNBViewTypeConst.CNBUnlockTipView), "Description"));

            // Selecting a locked map keeps 101 as the current map and logs only the click, yet
            // still closes the store.
            Game.Click(store, "SelectBtn");
            PlayerLoop.Step(0.02f);
            Assert.Equal(101, CNBDataMananger.Instance.CurrentMapSkinID);
            Assert.Equal(new[] { "background_page action click103" }, RecordingLogger.Events);
            Assert.False(WindowManager.GetView(CNBViewTypeConst.CNBMapSkinView));
        }

        [Fact]
        public void StoreAnnouncesTheFirstReadyMapAndUnlocksIt()
        {
            Game.Reset();
            CNBGameDataSetting.Init();
            CNBSkinManager.Instance.Init();
            // Putting 104's condition into the ready dictionary makes opening the store announce
            // that map, empty the dictionary and append 104 to the saved id list.
            CNBSkinManager.Instance.ReadyUnlockSkinDic.Add(104, CNBSkinManager.Instance.SkinConditionDic[104]);
            WindowManager.ShowView(CNBViewTypeConst.CNBMapSkinView);
            PlayerLoop.Step(0.02f);
            Assert.Equal("Deep Space", Game.Text(WindowManager.GetView(CNBViewTypeConst.CNBUnlockMapView), "MapName"));
            Assert.Empty(CNBSkinManager.Instance.ReadyUnlockSkinDic);
            Assert.Equal("1,101,102,104", PlayerPrefs.GetString("CNB_UNLOCKED_SKIN_IDS"));
        }
    }
}
