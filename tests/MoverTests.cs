/*
 * Exercises game behaviours through the GameTest harness. Each test opens a scene, builds objects
 * with the Build helpers, advances time with Engine.Run or Engine.Step, and checks positions,
 * scales, logs, files or visibility against values traced from each component's settings. Elapsed
 * time adds up across consecutive Run calls within one test, so later checks use the running total
 * rather than the last interval.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHost;
using Xunit;
using static Example.Build;

namespace Tests
{
    public class MoverTests : GameTest
    {
        /// <summary>
        /// Compares the length of the difference vector, so the tolerance bounds straight-line
        /// distance rather than each axis separately.
        /// </summary>
        private static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
        {
            Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + " but was " + actual);
        }

        private static GameObject Named(string name)
        {
            // First throws if no scene object has the name, which fails the test at this point.
            return Engine.SceneObjects().First(g => g.name == name);
        }

        /// <summary>Each mover placed in a scene moves its object as its code says.</summary>
        [Fact]
        public void MoversMoveTheirObjects()
        {
            Open("MapSelect");
            // Built inactive and switched on together below, so each component starts with the
            // settings passed to Add. Both bob by Delta around y=1 at Speed 2: after 0.2 s, the
            // one moving up first is at 1.4 and the other is at 0.6.
            var up = Go("Up", x: 2, y: 1, active: false).Add<VerticleMove>("Delta", 1f, "Speed", 2f);
            var down = Go("Down", x: 2, y: 1, active: false).Add<VerticleMove>("Delta", 1f, "Speed", 2f, "MoveUpFirst", false);
            // After 1 s in total, SpeedX 1 carries x from 1 to 2, and y is 1 plus MaxY times
            // sin(1).
            var sine = Go("Sine", x: 1, y: 1, active: false).Add<MoveSine>("MaxY", 2f, "SpeedX", 1f);
            var scroll = Go("Scroll", active: false);
            var material = scroll.AddComponent<MeshRenderer>().material;
            scroll.Add<ScrollUV>("Speed", 0.5f);
            foreach (var go in new[] { up.gameObject, down.gameObject, sine.gameObject, scroll })
            {
                go.SetActive(true);
            }
            var spin = Go("Spin").Add<RotateMove>("angleSpeed", 90f);
            var forward = Go("Forward");
            // Turned 90 degrees about z, so its local right axis points up; the expected (0, 1)
            // after 1 s means one unit per second along that axis.
            forward.transform.rotation = Quaternion.Euler(0, 0, 90);
            forward.AddComponent<TransformDirection>();
            var follower = Go("Follower").Add<IKFollow>("followTarget", Go("Target", x: 3, y: -2).transform);
            // Slerps from Rise (-4,0) to Set (4,0) over 2 s. Midway it is expected to sit above
            // the straight line, near y 2.47, within a looser 0.15 tolerance; after the later
            // steps it sits on Set.
            var sun = Go("Sun").Add<SlerpExample>("sunrise", Go("Rise", x: -4).transform, "sunset", Go("Set", x: 4).transform, "journeyTime", 2f);

            Engine.Run(0.2f);
            Near(new Vector3(2, 1.4f), up.transform.position);
            Near(new Vector3(2, 0.6f), down.transform.position);

            // This adds to the earlier 0.2 s, so these checks are at 1 s in total: 90 degrees of
            // spin at 90 per second, and a texture offset of 0.5 at Speed 0.5.
            Engine.Run(0.8f);
            Near(new Vector3(2, 1 + 2 * Mathf.Sin(1)), sine.transform.position);
            Assert.Equal(90f, spin.transform.eulerAngles.z, 0.1f);
            Near(new Vector3(0, 1), forward.transform.position);
            Assert.Equal(0.5f, material.mainTextureOffset.x, 0.001f);
            Near(new Vector3(3, -2), follower.transform.position);
            Near(new Vector3(0, 2.47f), sun.transform.position, 0.15f);

            var heights = new List<float>();
            // Single steps record the whole swing. An exact minimum of 0 and maximum of 2 mean the
            // up mover reaches Delta below and above its start without overshooting, and x never
            // drifts.
            for (int i = 0; i < 100; i++)
            {
                Engine.Step();
                heights.Add(up.transform.position.y);
                Assert.Equal(2f, up.transform.position.x);
            }
            Assert.Equal(0f, heights.Min());
            Assert.Equal(2f, heights.Max());
            Near(new Vector3(4, 0), sun.transform.position);
        }

        /// <summary>SequenceDemo moves x, then y after its interval, and Space or R restarts it, also once done; PauseDoTweenUltil pauses on Space, resumes on R.</summary>
        [Fact]
        public void TweenDemosFollowTheirKeys()
        {
            Open("MapSelect");
            var demo = Go("Demo").AddComponent<SequenceDemo>().transform;
            Engine.Run(3);
            // After 3 s the sequence is part way along its x move, still short of 5.
            Assert.InRange(demo.position.x, 3f, 4.9f);
            Engine.PressKey(KeyCode.Space);
            // One Step after the key press lets the update read the key. The restart rewinds x to
            // near 0 and logs the rewind callback.
            Engine.Step();
            Assert.InRange(demo.position.x, 0f, 0.2f);
            Assert.Contains("On rewind!", Log);
            Engine.Run(5.1f);
            Near(new Vector3(5, 0), demo.position);
            // By 5.1 s after the restart, x has reached 5 and the appended callback has fired
            // once; 7 s later y has also reached 5 and the callback count is two.
            Assert.Single(Log, "AppendCallBAck");
            Engine.Run(7);
            Near(new Vector3(5, 5), demo.position);
            Assert.Equal(2, Log.Count(l => l == "AppendCallBAck"));
            Engine.PressKey(KeyCode.Space);
            Engine.Step();
            Assert.InRange(demo.position.x, 0f, 0.2f);
            // After a long run the sequence has finished, and R still restarts it.
            Engine.Run(13);
            Engine.PressKey(KeyCode.R);
            Engine.Step();
            Assert.InRange(demo.position.x, 0f, 0.2f);

            Open("Level40");
            // The scene's Mover rises on its own. Space freezes it, so y is unchanged after half a
            // second, and R makes it climb again.
            var mover = Named("Mover").transform;
            Engine.Run(0.5f);
            Assert.True(mover.position.y > -3f);
            Host.Key(KeyCode.Space);
            var y = mover.position.y;
            Engine.Run(0.5f);
            Assert.Equal(y, mover.position.y);
            Host.Key(KeyCode.R);
            Engine.Run(0.5f);
            Assert.True(mover.position.y > y);
        }

        /// <summary>ShowEffectDialog pops in, DestroyByTime ends, FingerTutorial shows on the first loads until a shot.</summary>
        [Fact]
        public void EffectsShowAndGo()
        {
            Open("Level1");
            // Delay 0.2 and Duration 0.5 with a linear ease: at 0.4 s the tween is 0.2 s in,
            // giving scale 0.4, and by 0.8 s it has finished at one.
            var pop = Go("Pop", active: false).Add<ShowEffectDialog>("Delay", 0.2f, "Duration", 0.5f, "EaseType", Ease.Linear).transform;
            pop.gameObject.SetActive(true);
            Assert.Equal(Vector3.zero, pop.localScale);
            Engine.Run(0.4f);
            Near(Vector3.one * 0.4f, pop.localScale);
            Engine.Run(0.4f);
            Assert.Equal(Vector3.one, pop.localScale);
            // Reactivating resets the scale to zero, so the pop runs again on each enable.
            pop.gameObject.SetActive(false);
            pop.gameObject.SetActive(true);
            Assert.Equal(Vector3.zero, pop.localScale);

            var spark = Go("Spark");
            spark.AddComponent<ParticleSystem>().duration = 0.5f;
            // Expected to remove the object after the particle system's 0.5 s duration: it is
            // still there at 0.3 s and gone at 0.7 s. The null checks rely on Unity's overloaded
            // equality, which reports destroyed objects as null.
            spark.AddComponent<DestroyByTime>();
            Engine.Run(0.3f);
            Assert.True(spark != null);
            Engine.Run(0.4f);
            Assert.True(spark == null);

            // Level1 has just opened, so the tutorial and its line show until the first shot hides
            // them.
            Assert.True(IsShown("FingerTutorial"));
            Assert.True(IsShown("FingerLine"));
            DragShot(new Vector2(-9, 0), 45, 3);
            Assert.Contains("FIRST SHOOTED!", Log);
            Assert.False(IsShown("FingerTutorial"));
            Assert.False(IsShown("FingerLine"));
            // The next load shows the tutorial again, and the one after does not.
            SceneManager.LoadScene("Level1");
            Engine.Step();
            Assert.True(IsShown("FingerTutorial"));
            SceneManager.LoadScene("Level1");
            Engine.Step();
            Assert.False(IsShown("FingerTutorial"));
        }

        /// <summary>LineArc draws the arc through its end target; ArcLine with ArcUtil draws the throw arc, leftwards past 90 degrees.</summary>
        [Fact]
        public void ArcsFollowTheProjectilePath()
        {
            Open("Level1");
            var go = Go("LineArc", active: false);
            var line = go.AddComponent<LineRenderer>();
            var lineArc = go.AddComponent<LineArc>();
            lineArc.startTarget = Go("From").transform;
            lineArc.endTarget = Go("To", x: 10).transform;
            // Activated after both targets are set so LineArc starts with them; one Step lets it
            // draw.
            go.SetActive(true);
            Engine.Step();
            // 21 points from (0,0) to (10,0), with index 10 at the apex (5, 2.5). These numbers
            // fit a 45 degree launch under gravity 9.81: its speed, sqrt(10 × 9.81) ≈ 9.90, is
            // logged, and its peak is a quarter of the range.
            Assert.Equal(21, line.positionCount);
            Near(new Vector3(5, 2.5f), line.GetPosition(10));
            Near(new Vector3(10, 0), line.GetPosition(20));
            Assert.Contains(Log, l => l.StartsWith("V: 9.90"));

            var arc = Named("ArcLine").GetComponent<ArcLine>();
            var points = arc.GetComponent<LineRenderer>();
            arc.gameObject.SetActive(true);
            // Speed 10 at 45 degrees from (1,1), with gravity -9.81 and a 1 unit x step. Point 5
            // lies 5 units right, reached at t ≈ 5 / 7.071 ≈ 0.707 s, where y = 1 + 7.071 × 0.707
            // − 4.905 × 0.5 = 3.5475. Each child transform is expected at its matching line point.
            arc.UpdateArc(new Vector3(1, 1), 10, 45, -9.81f, 1);
            Near(new Vector3(6, 3.5475f), points.GetPosition(5));
            Near(points.GetPosition(5), arc.transform.GetChild(5).position);
            // At 135 degrees the horizontal speed is negative, so the same point lands 5 units
            // left, at x -4, with the same height.
            arc.UpdateArc(new Vector3(1, 1), 10, 135, -9.81f, 1);
            Near(new Vector3(-4, 3.5475f), points.GetPosition(5));
        }

        /// <summary>Cmh snaps while on, BannerResize logs the banner height, TabsController shows one tab.</summary>
        [Fact]
        public void ScreenHelpersDoTheirJobs()
        {
            Open("MapSelect");
            var folder = Path.Combine(DataDirectory, "shots");
            // While snap is true, Cmh writes screenshots into folder. After 1.1 s there are two
            // files named with four digits and " shot.png", and turning snap off stops further
            // files.
            var cmh = Go("Cmh", active: false).Add<Cmh>("snap", true, "folder", folder);
            cmh.gameObject.SetActive(true);
            Engine.Run(1.1f);
            var shots = Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();
            Assert.Equal(2, shots.Length);
            Assert.All(shots, s => Assert.Matches(@"^\d{4} shot\.png$", s));
            cmh.snap = false;
            Engine.Run(1);
            Assert.Equal(2, Directory.GetFiles(folder).Length);

            var banner = Go("Banner", active: false).AddComponent<BannerResize>();
            banner.floorPos = Go("Floor", y: -6).transform;
            banner.gameObject.SetActive(true);
            // With the floor at y -6, activation is expected to log a banner height of 660.
            Assert.Contains("Height: 660", Log);

            var tabs = new Tab[2];
            for (int i = 0; i < 2; i++)
            {
                tabs[i] = Go("Tab" + i).Add<Tab>("Content", Go("Content" + i), "openButton", Button("TabButton" + i, null));
            }
            var controller = Go("Tabs", active: false).Add<TabsController>("tabs", tabs);
            controller.gameObject.SetActive(true);
            // Clicking a tab's button shows that tab and hides the other. ShowTab with an index
            // past the last tab hides every tab without throwing.
            Click("TabButton1");
            Assert.False(tabs[0].IsShow);
            Assert.True(tabs[1].IsShow);
            controller.ShowTab(0);
            Assert.True(tabs[0].IsShow);
            Assert.False(tabs[1].IsShow);
            controller.ShowTab(2);
            Assert.False(tabs[0].IsShow || tabs[1].IsShow);
        }
    }
}
