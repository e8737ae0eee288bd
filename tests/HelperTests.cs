/*
 * Checks the game's helper classes while a real scene is running: wave difficulty lists,
 * SoundManager event subscriptions, object pools and factories, saved values, the event
 * dispatcher, and the random and geometry utilities. Each test first opens a scene through the
 * host, so the engine, the PlayerPrefs store in the test's own data folder and the scene objects
 * are ready before helpers are called. Objects that a test builds itself, with Go, Prefab, Add and
 * Set, are made inactive when their fields must be filled before the component switches on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BraveLin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityHost;
using Xunit;
using static Example.Build;

namespace Tests
{
    public class HelperTests : GameTest
    {
        /// <summary>MapIncreamentHard takes the shoot speed and accuracy of its lists' last waves, and defaults past them.</summary>
        [Fact]
        public void WaveListsReachTheirLastEntry()
        {
            // Each list below gets two entries, one for wave 1 and one for wave 2, so wave 2 reads
            // the last entry and wave 3 is past both lists.
            Open("EndlessGame");
            var hard = Find<MapIncreamentHard>();
            Set(hard, "waveToShootSpeed", new List<WaveToShootSpeed> { new WaveToShootSpeed { Speed = 3 }, new WaveToShootSpeed { Speed = 2 } });
            Set(hard, "wavesToExactly", new List<WaveToExactly> { new WaveToExactly { Exactly = 0.8f }, new WaveToExactly { Exactly = 0.5f } });
            // Wave 2 takes the second entries: shoot speed 2, and the radius 10 that the test
            // expects for Exactly 0.5.
            hard.UpdateWithWave(2);
            Assert.Equal(2f, hard.EnemyShootSpeed);
            Assert.Equal(10f, hard.ExactlyRadius);
            // Wave 3 is past both lists, so the component falls back to shoot speed 1 and radius 5
            // rather than repeating the last entry.
            hard.UpdateWithWave(3);
            Assert.Equal(1f, hard.EnemyShootSpeed);
            Assert.Equal(5f, hard.ExactlyRadius);
        }

        /// <summary>The duplicate SoundManager of a new scene leaves no handler behind; the kept one mutes the music.</summary>
        [Fact]
        public void DuplicateSoundManagerUnsubscribes()
        {
            Open("Home");
            // OnSoundChanged is a private static delegate on Game, so it is read by reflection.
            // GetInvocationList throws if no handler is subscribed, so Home's SoundManager must
            // already have subscribed when this runs.
            var field = typeof(Game).GetField("OnSoundChanged", BindingFlags.NonPublic | BindingFlags.Static);
            Func<SoundManager[]> listening = () => ((Delegate)field.GetValue(null)).GetInvocationList().Select(d => d.Target).OfType<SoundManager>().ToArray();
            Host.Wait(0.1f);
            // This is the set of subscribed managers before the next scene loads; MapSelect's own
            // SoundManager must not be added to it.
            var before = listening();
            SceneManager.LoadScene("MapSelect");
            Host.Wait(0.1f);
            var kept = Find<SoundManager>();
            Assert.Contains(kept, listening());
            // If MapSelect's duplicate stayed subscribed it would appear here, so an empty
            // difference shows that it removed its handler.
            Assert.Empty(listening().Except(before));
            Game.SoundOn = false;
            // The test treats the AudioSource on child index 1 as the music, and expects it to be
            // muted as soon as SoundOn is set to false.
            Assert.True(kept.transform.GetChild(1).GetComponent<AudioSource>().mute);
        }

        /// <summary>DevPooling with PoolSetup and EnumFactory hand out, reuse and add objects.</summary>
        [Fact]
        public void PoolsReuseAndGrow()
        {
            Open("MapSelect");
            var ball = Prefab(Go("Ball"));
            // The pooling object is created inactive so that its pools list is set before it
            // switches on at the next line. InitAwake with InitNumber 2 fills the pool when it
            // starts.
            var pooling = Go("Pooling", active: false).Add<DevPooling>("pools", new List<PoolSetup> { new PoolSetup { prefab = ball, InitAwake = true, InitNumber = 2 } });
            pooling.gameObject.SetActive(true);
            Assert.Same(pooling, DevPooling.Instance);
            var pool = pooling.pools[0];
            var poolParent = pooling.transform.GetChild(0);
            // The two objects made at start sit under the pool's parent, which is the first child
            // of the pooling object, and all of them stay inactive until they are requested.
            Assert.Equal(2, poolParent.childCount);
            Assert.All(pool.pools, g => Assert.False(g.activeSelf));
            var a = pool.GetObject();
            Assert.True(a.activeSelf);
            // A handed-out object is taken out from under the pool parent and moved to the scene
            // root.
            Assert.Null(a.transform.parent);
            Assert.Same(pooling.transform, poolParent.parent);
            pool.GetObject();
            var c = pool.GetObject();
            // Both pooled objects are in use when the third request arrives, so the pool grows to
            // 3 instead of failing.
            Assert.Equal(3, pool.pools.Count);
            Assert.Null(c.transform.parent);
            a.DePooling();
            // DePooling hands a back to the pool, and the next request reuses it instead of
            // creating a fourth object.
            Assert.Same(a, pool.GetObject());
            // A setup with no initial objects creates one on its first request.
            var loose = new PoolSetup { prefab = ball };
            Assert.True(loose.GetObject().activeSelf);
            Assert.Single(loose.pools);

            var normal = Go("Normal");
            normal.AddComponent<ArrowPoolID>();
            var power = Go("Power").Add<ArrowPoolID>("Type", ArrowType.Power).gameObject;
            var factory = Go("Factory", active: false).Add<ArrowFactory>("prefabs", new[] { Prefab(normal), Prefab(power) });
            factory.gameObject.SetActive(true);
            var n1 = factory.Spawn(ArrowType.Normal);
            // Spawn makes a new Normal arrow while the first one is still active, and reuses it
            // once it has been set inactive.
            Assert.NotSame(n1, factory.Spawn(ArrowType.Normal));
            n1.SetActive(false);
            Assert.Same(n1, factory.Spawn(ArrowType.Normal));
            var p1 = factory.SpawnWithMax(ArrowType.Power, 1);
            var p2 = factory.SpawnWithMax(ArrowType.Power, 1);
            Assert.NotSame(p1, p2);
            // With SpawnWithMax(…, 1) the test still expects two distinct objects, and after that
            // p1 and p2 are handed back in turn even while they are active.
            Assert.Same(p1, factory.SpawnWithMax(ArrowType.Power, 1));
            Assert.Same(p2, factory.SpawnWithMax(ArrowType.Power, 1));
            p1.SetActive(false);
            Assert.Same(p1, factory.SpawnWithMax(ArrowType.Power, 1));
            Assert.Same(p2, factory.SpawnWithMax(ArrowType.Power, 1));
            p1.SetActive(false);
            UnityEngine.Object.Destroy(p1);
            // Destroy only takes effect after a frame, so the engine is stepped once. The factory
            // must still return an object even though it held the destroyed p1.
            Engine.Step();
            Assert.True(factory.SpawnWithMax(ArrowType.Power, 1) != null);
        }

        /// <summary>SaveUtil and IntSaver store values, fall back to defaults, and keep them across runs.</summary>
        [Fact]
        public void SavesStoreAndDefault()
        {
            Open("MapSelect");
            SaveUtil.SetInt("i", 3);
            Assert.Equal(3, SaveUtil.GetInt("i"));
            Assert.Equal(7, SaveUtil.GetInt("none", 7));
            SaveUtil.SetString("s", "x");
            Assert.Equal("x", SaveUtil.GetString("s", "d"));
            Assert.Equal("d", SaveUtil.GetString("none", "d"));
            SaveUtil.SetBool("b", true);
            Assert.True(SaveUtil.GetBool("b"));
            SaveUtil.SetInt("b", 2);
            // Key "b" now holds the int 2, and GetBool reads it as false despite the true default,
            // so a stored value wins over the default.
            Assert.False(SaveUtil.GetBool("b", true));
            Assert.True(SaveUtil.GetBool("none", true));
            SaveUtil.SetClass("c", new WaveToEnemyNumber { Wave = 4, EnemyNumber = 3 });
            Assert.Equal(4, SaveUtil.GetClass<WaveToEnemyNumber>("c", null).Wave);
            // SetClass rejects a plain int and throws.
            Assert.Throws<Exception>(() => SaveUtil.SetClass("v", 5));
            SaveUtil.SetList("l", new List<WaveToEnemyNumber> { new WaveToEnemyNumber(), new WaveToEnemyNumber { EnemyNumber = 6 } });
            Assert.Equal(6, SaveUtil.GetList<WaveToEnemyNumber>("l", null)[1].EnemyNumber);
            var fallback = new List<int>();
            // A missing list key returns the same fallback instance, not a copy.
            Assert.Same(fallback, SaveUtil.GetList("none", fallback));

            var saver = new IntSaver { KEY = "k", defaultValue = 4 };
            Assert.Equal(4, saver.Value);
            int heard = 0;
            saver.OnValueChanged += v => heard = v;
            saver.Value = 9;
            Assert.Equal(9, heard);
            // Reopening the scene rebuilds the engine state, but the saver still reads 9, so the
            // value lives in the saved store rather than in the object.
            Open("MapSelect");
            Assert.Equal(9, saver.Value);
        }

        /// <summary>BraveLin's Dispatcher delivers the poster and data until removed; unknown events throw.</summary>
        [Fact]
        public void DispatcherDeliversEvents()
        {
            Open("MapSelect");
            // Any Component can post events, so the scene's camera serves as the poster that
            // listeners receive.
            var poster = Find<Camera>();
            Component from = null;
            object data = null;
            Action<Component, object> listener = (c, d) => { from = c; data = d; };
            poster.RegisterListener(EventID.ItemCollected, listener);
            poster.PostEvent(EventID.ItemCollected, 5);
            Assert.Same(poster, from);
            Assert.Equal(5, data);
            poster.RemoveListener(EventID.ItemCollected, listener);
            poster.PostEvent(EventID.ItemCollected, 6);
            Assert.Equal(5, data);
            // UnitDead never had a listener registered, so both posting it and removing a listener
            // from it throw.
            Assert.Throws<Exception>(() => poster.PostEvent(EventID.UnitDead, null));
            Assert.Throws<Exception>(() => poster.RemoveListener(EventID.UnitDead, listener));
        }

        /// <summary>Utils, RandomExtension and Util pick every element in bounds; Util's geometry.</summary>
        [Fact]
        public void RandomAndGeometryHelpers()
        {
            Open("MapSelect");
            var list = new List<int> { 1, 2, 3 };
            // There are 200 draws from each of the four pickers. Each draw set must cover exactly
            // 1, 2 and 3, so the upper bound 4 of Utils.PickRandom(int, int) is never returned.
            var picks = Enumerable.Range(0, 200).Select(i => new[]
            {
                list.PickRandom(), Utils.GetRandomFromCollection(new[] { 1, 2, 3 }), Utils.PickRandom(1, 4), Util.RadomFromList(list)
            }).ToArray();
            for (int k = 0; k < 4; k++)
            {
                Assert.Equal(list, picks.Select(p => p[k]).Distinct().OrderBy(v => v));
            }
            Assert.InRange(Utils.PickRandom(1f, 2f), 1f, 2f);
            Assert.Throws<Exception>(() => Utils.GetRandomFromCollection((List<int>)null));
            // Fifty draws are expected to reach both ArrowType values that the test counts.
            Assert.Equal(2, Enumerable.Range(0, 50).Select(i => Util.GetRandomFormEnum<ArrowType>()).Distinct().Count());
            // A type that is not an enum is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => Util.GetRandomFormEnum<int>());

            Assert.Equal(90f, Util.GetAngleFromDirection(Vector2.right, false), 0.01f);
            Assert.Equal(-90f, Util.GetAngleFromDirection(Vector2.right, true), 0.01f);
            Assert.Contains(Util.GetAllTypeInChild<Text>(Find<Canvas>().transform), t => t.name == "MapSelectTitle");
            var moved = Go("Moved", x: 3).transform;
            moved.localScale = Vector3.one * 2;
            moved.rotation = Quaternion.Euler(0, 0, 30);
            Util.ResetTransform(moved);
            Assert.Equal(Vector3.zero, moved.localPosition);
            Assert.Equal(Vector3.one, moved.localScale);
            Assert.Equal(Quaternion.identity, moved.localRotation);
            // The expected speed comes from the level-ground range formula v² = g·d / sin 2θ: with
            // g = 9.81, d = 10 and θ = 45°, sin 90° is 1, so v² = 98.1.
            Assert.Equal(Mathf.Sqrt(98.1f), Util.CalculateExactlyVelocity(Vector2.zero, new Vector2(10, 0), 45, 1), 0.01f);
        }
    }
}
