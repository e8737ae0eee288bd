// A builder for each scene of the game: Home, MapSelect, EndlessGame, MultiplyGame and Level1 to
// Level50. Each creates the scene's objects from the game's classes with their inspector fields.
using System.Collections.Generic;
using BraveLin;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using static Example.Build;

namespace Example
{
    public static class Scenes
    {
        public const int LevelCount = 50;

        public static void Register()
        {
            Engine.RegisterScene("Home", Home);
            Engine.RegisterScene("MapSelect", MapSelect);
            Engine.RegisterScene("EndlessGame", EndlessGame);
            Engine.RegisterScene("MultiplyGame", MultiplyGame);
            for (int i = 1; i <= LevelCount; i++)
            {
                var level = i;
                Engine.RegisterScene("Level" + level, () => Level(level));
            }
        }

        private static IntSaver LevelSaver()
        {
            return new IntSaver { KEY = "CURRENT_LEVEL", defaultValue = 1 };
        }

        private static Button ClickButton(string name, Transform parent)
        {
            var button = Button(name, parent);
            button.gameObject.Add<SoundClick>();
            return button;
        }

        private static void Home()
        {
            var canvas = Common();
            var menu = Go("MainMenu", canvas);
            menu.Add<MainMenuUI>("adventrueButton", ClickButton("AdventureButton", menu.transform), "arcadeButton", ClickButton("ArcadeButton", menu.transform));
            var sound = ClickButton("SoundButton", canvas).gameObject;
            sound.Add<SoundListener>("OnSprite", Assets.Sprite("sound_on"), "OffSprite", Assets.Sprite("sound_off"), "soundImage", sound.Add<Image>());

            var getName = Go("GetNameDialog", canvas, active: false);
            getName.Add<GetNameDialog>(
                "content", Go("GetNameContent", getName.transform).transform,
                "nameInputField", Go("NameInput", getName.transform).Add<InputField>(),
                "okButton", Button("OkButton", getName.transform),
                "closeButton", Button("GetNameCloseButton", getName.transform),
                "noticeWarning", Text("NoticeWarning", getName.transform, "NAME NEEDS 3 LETTERS OR MORE").gameObject,
                "updateInfoText", Text("UpdateInfo", getName.transform, "NAME SAVED").transform);

            var leaderBoard = Go("LeaderBoardDialog", canvas, active: false);
            var row = Go("LeaderRow");
            row.Add<LeaderUIItem>("orderText", Text("Order", row.transform), "playerNameText", Text("PlayerName", row.transform), "bestScoreText", Text("Best", row.transform));
            var scale = Go("LeaderBoardContent", leaderBoard.transform);
            leaderBoard.Add<LeaderBoardDialog>(
                "leaderBoardUIItemPrefab", Prefab(row),
                "contentData", Go("Rows", scale.transform).transform,
                "contentScale", scale.transform,
                "closeButton", Button("LeaderBoardCloseButton", leaderBoard.transform),
                "loadingIcon", Text("Loading", leaderBoard.transform, "LOADING").gameObject);

            var shop = Go("ShopDialog", canvas, active: false);
            Text("ShopTitle", shop.transform, "SHOP");
            shop.Add<ShopDialog>(
                "closeButton", Button("ShopCloseButton", shop.transform),
                "coinPack1", Button("CoinPack1", shop.transform),
                "coinPack2", Button("CoinPack2", shop.transform),
                "coinPack3", Button("CoinPack3", shop.transform),
                "restoreButton", Button("RestoreButton", shop.transform),
                "removeAdsButton", Button("RemoveAdsButton", shop.transform));

            var exit = Go("ExitDialog", canvas, active: false);
            Text("ExitTitle", exit.transform, "EXIT GAME?");
            exit.Add<ExitDialog>("yesButton", Button("YesButton", exit.transform), "noButton", Button("NoButton", exit.transform));

            var daily = Go("DailyRewardDialog", canvas, active: false);
            var dailyContent = Go("DailyContent", daily.transform);
            var days = new List<DayItem>();
            for (int day = 1; day <= 7; day++)
            {
                var item = Go("Day" + day, dailyContent.transform);
                days.Add(item.Add<DayItem>(
                    "dayText", Text("Day" + day + "Text", item.transform),
                    "goldText", Text("Day" + day + "Gold", item.transform),
                    "blackGo", Go("Day" + day + "Locked", item.transform, active: false),
                    "collectButton", Button("CollectDay" + day, item.transform),
                    "GiveGold", 100 * day, "Day", day));
            }
            daily.Add<DailyRewardDialog>("days", days, "content", dailyContent.transform);

            var update = Go("UpdateDialog", canvas, active: false);
            update.Add<UpdateDialog>(
                "headerText", Text("UpdateHeader", update.transform),
                "contentText", Text("UpdateContent", update.transform),
                "skipButton", Button("SkipButton", update.transform),
                "laterButton", Button("LaterButton", update.transform),
                "updateButton", Button("UpdateButton", update.transform));

            var start = Go("StartGameUI", canvas);
            start.Add<StartGameUI>(
                "leaderBoardButton", ClickButton("LeaderBoardButton", start.transform),
                "shopButton", ClickButton("ShopButton", start.transform),
                "exitButton", ClickButton("ExitButton", start.transform),
                "rateButton", ClickButton("RateButton", start.transform),
                "getNameDialog", getName.GetComponent<GetNameDialog>(),
                "leaderBoardDialog", leaderBoard.GetComponent<LeaderBoardDialog>(),
                "shopDialog", shop.GetComponent<ShopDialog>(),
                "exitDialog", exit.GetComponent<ExitDialog>(),
                "dailyRewardDialog", daily.GetComponent<DailyRewardDialog>(),
                "dailyChecker", Go("DailyChecker").Add<DailyChecker>(),
                "updateDialog", update.GetComponent<UpdateDialog>());
        }

        private static void MapSelect()
        {
            var canvas = Common();
            Text("MapSelectTitle", canvas, "ADVENTURE");
            var mapGame = Go("MapGame").Add<MapGame>("CurentLevel", LevelSaver());
            Button("PlayButton", canvas).onClick.AddListener(() => mapGame.LoadLevel(true));
        }

        private static DragShootController Drag(string name, float minScreenX, float maxScreenX)
        {
            var drag = Go(name);
            return drag.Add<DragShootController>(
                "startIcon", Go(name + "Start", drag.transform).transform,
                "endIcon", Go(name + "End", drag.transform).transform,
                "line", Go(name + "Line", drag.transform).Add<LineRenderer>(),
                "MinScreenX", minScreenX, "MaxScreenX", maxScreenX);
        }

        private static DOTweenAnimation Tween(GameObject go, DOTweenAnimationType type, Vector3 end, float duration, int loops, LoopType loopType, bool autoPlay)
        {
            return go.Add<DOTweenAnimation>("animationType", type, "endValueV3", end, "endValueFloat", end.z, "duration", duration,
                "loops", loops, "loopType", loopType, "isRelative", true, "autoPlay", autoPlay);
        }

        private static void Room(float x, float y, float width, float height)
        {
            Collider<BoxCollider2D>(Go("Room", null, x, y, tag: TAGS.Room), false, new Vector2(width, height));
        }

        private static void EndlessGame()
        {
            var canvas = Common();
            var spawner = Battle(canvas);
            Room(0, -8f, 60f, 1f);

            var midStone = Go("MidStone", null, 0, -3f, active: false);
            var render = Go("MidStoneRender", midStone.transform, tag: TAGS.MidStone);
            render.Add<SpriteRenderer>("sprite", Assets.Sprite("midstone"));
            Collider<BoxCollider2D>(render, false, new Vector2(1.5f, 4f));
            midStone.Add<MidStone>(
                "moveInAnimation", Tween(midStone, DOTweenAnimationType.Move, new Vector3(0, 1, 0), 1f, 1, LoopType.Restart, true),
                "moveAroundAnimation", Tween(midStone, DOTweenAnimationType.Move, new Vector3(0, 2, 0), 3f, -1, LoopType.Yoyo, true),
                "rotateAnimation", Tween(midStone, DOTweenAnimationType.Rotate, new Vector3(0, 0, 360), 4f, -1, LoopType.Restart, false),
                "stoneRender", render.GetComponent<SpriteRenderer>());

            var enemies = new List<WaveToEnemyNumber>
            {
                new WaveToEnemyNumber { Wave = 1, EnemyNumber = 1 },
                new WaveToEnemyNumber { Wave = 3, EnemyNumber = 2 },
                new WaveToEnemyNumber { Wave = 6, EnemyNumber = 3 },
                new WaveToEnemyNumber { Wave = 10, EnemyNumber = 4 }
            };
            Go("MapIncreamentHard").Add<MapIncreamentHard>(
                "midStone", midStone.GetComponent<MidStone>(),
                "wavesToEnemyNumber", enemies,
                "waveToShootSpeed", new List<WaveToShootSpeed>(System.Array.ConvertAll(new[] { 3f, 2.6f, 2.3f, 2f, 1.8f, 1.6f, 1.4f, 1.2f }, s => new WaveToShootSpeed { Speed = s })),
                "wavesToExactly", new List<WaveToExactly>(System.Array.ConvertAll(new[] { 0.33f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f }, e => new WaveToExactly { Exactly = e })));

            var gold = Button("GoldButton", canvas);
            gold.gameObject.AddComponent<Animator>();
            var waveText = Text("WaveText", canvas);
            waveText.gameObject.AddComponent<Animator>();
            var over = Go("GameOverDialog", canvas, active: false);
            var content = Go("GameOverContent", over.transform);
            over.Add<GameOverDialog>(
                "content", content.transform,
                "bestIcon", Text("BestIcon", content.transform, "NEW BEST").gameObject,
                "waveText", Text("GameOverWave", content.transform),
                "headShotText", Text("GameOverHeadShot", content.transform),
                "exactlyText", Text("GameOverKilled", content.transform),
                "bonusCoinText", Text("GameOverCoins", content.transform),
                "replayButton", Button("GameOverReplayButton", content.transform),
                "menuButton", Button("GameOverMenuButton", content.transform),
                "topGameButton", Button("TopGameButton", content.transform));
            Go("SingleGameUI", canvas).Add<SingleGameUI>(
                "pauseButton", Button("PauseButton", canvas),
                "goldButton", gold,
                "goldText", Text("GoldText", canvas),
                "waveText", waveText,
                "pauseDialog", PauseDialog<PauseDialog>(canvas, "resumeButton", "replayButton", "menuButton"),
                "gameOverDialog", over.GetComponent<GameOverDialog>(),
                "boosterPanel", Go("BoosterPanel", canvas).Add<BoosterPanel>("boosters", new UseBooterItem[0]),
                "textWaveAnimator", waveText.GetComponent<Animator>(),
                "TutorialGo", Text("Tutorial", canvas, "DRAG BACK TO AIM, RELEASE TO SHOOT").gameObject,
                "manaFill", Go("ManaFill", canvas).Add<Image>());

            Go("SingleGame").Add<SingleGame>(
                "playerPrefab", Unit<Player>("Player", TAGS.PlayerA, "PlayerA", "ArrowA", true),
                "StartPos", Go("PlayerStart", null, -9f, -5f).transform,
                "drag", Drag("Drag", 0f, 1f),
                "enemyPrefab", Unit<AIEnemy>("Enemy", TAGS.Enemy, "Enemy", "ArrowEnemy", false),
                "enemyPositions", new[] { Go("EnemyPos1", null, 9f, -5f).transform, Go("EnemyPos2", null, 6.5f, -4f).transform, Go("EnemyPos3", null, 4f, -3f).transform, Go("EnemyPos4", null, 11f, -2f).transform });
        }

        private static void MultiplyGame()
        {
            var canvas = Common();
            var spawner = Battle(canvas);
            Set(spawner, "SpawnOnStart", true);
            Room(0, -8f, 60f, 1f);
            var midStone = Go("MidStone", null, 0, -2f, tag: TAGS.MidStone, active: false);
            Collider<BoxCollider2D>(midStone, false, new Vector2(1.5f, 4f));

            var finish = Go("GameFinishDialog", canvas, active: false);
            Go("MultiplyGameUI", canvas).Add<MultiplyGameUI>(
                "scoreAText", Text("ScoreA", canvas),
                "scoreBText", Text("ScoreB", canvas),
                "pauseButton", Button("PauseButton", canvas),
                "gameFinishDialog", finish.Add<GameFinishDialog>("winText", Text("WinText", finish.transform)),
                "multilpyPauseDialog", PauseDialog<MutilplyPauseDialog>(canvas, "duelResumeButton", "duelReplayButton", "duelMenuButton"));

            Go("MultiplyGame").Add<MultiplyGame>(
                "playerAPrefab", Unit<Player>("PlayerA", TAGS.PlayerA, "PlayerA", "ArrowA", true),
                "StartPosA", Go("StartPosA", null, -9f, -5f).transform,
                "DragA", Drag("DragA", 0f, 0.5f),
                "playerBPrefab", Unit<Player>("PlayerB", TAGS.PlayerB, "PlayerB", "ArrowB", false),
                "StartPosB", Go("StartPosB", null, 9f, -5f).transform,
                "DragB", Drag("DragB", 0.5f, 1f),
                "itemSpawner", spawner,
                "midStone", midStone,
                "rotationStoneTween", Tween(midStone, DOTweenAnimationType.Rotate, new Vector3(0, 0, 360), 4f, -1, LoopType.Restart, false));
        }

        private static MapContinueDialog ContinueDialog<T>(string name, Transform canvas, string title) where T : MapContinueDialog
        {
            var dialog = Go(name, canvas, active: false);
            Text(name + "Title", dialog.transform, title);
            return dialog.Add<T>(
                "countText", Text(name + "Count", dialog.transform),
                "closeButton", Button(name + "CloseButton", dialog.transform),
                "continueButton", Button(name + "ContinueButton", dialog.transform),
                "noNetWork", Text(name + "NoNetwork", dialog.transform));
        }

        private static GameObject Star(float x, float y)
        {
            var star = Go("Star", null, x, y, tag: TAGS.Star);
            Body(star, true);
            Collider<CircleCollider2D>(star, true, new Vector2(0.5f, 0));
            star.Add<Star>("particlePrefab", Effect("StarEffect", 0.5f).gameObject);
            return star;
        }

        /// <summary>
        /// A level: the archer on the left, rooms around the screen, an obstacle, a boom box and one
        /// to three stars. Level 40 adds the rope whose break sets its two stars moving, and a moving
        /// obstacle.
        /// </summary>
        private static void Level(int level)
        {
            var canvas = Common();
            Go("MapGame").Add<MapGame>("CurentLevel", LevelSaver());
            Room(0, -7.7f, 30f, 1f);
            Room(0, 7.7f, 30f, 1f);
            Room(-13.3f, 0, 1f, 16f);
            Room(13.3f, 0, 1f, 16f);
            Collider<BoxCollider2D>(Go("Obstacle", null, 0, 3.5f, tag: TAGS.Obstacle), false, new Vector2(0.5f, 3f));
            var boom = Go("BoomBox", null, 0, -5f);
            Collider<BoxCollider2D>(boom, true, new Vector2(1f, 1f));
            var blast = Go("Explosion", boom.transform, active: false);
            Collider<CircleCollider2D>(blast, true, new Vector2(2f, 0));
            boom.Add<MapBoom>("explose", blast, "boomGraphic", Go("BoomGraphic", boom.transform));

            var drag = Go("DragInput");
            drag.Add<DragInput>("startIcon", Go("DragStart", drag.transform).transform, "endIcon", Go("DragEnd", drag.transform).transform,
                "line", Go("DragLine", drag.transform).Add<LineRenderer>());

            var arrow = Go("MapArrow", tag: TAGS.Arrow);
            Body(arrow, true);
            Collider<BoxCollider2D>(arrow, true, new Vector2(0.8f, 0.1f));
            arrow.Add<MapArrow>("graphic", Go("Graphic", arrow.transform).transform, "trailder", Go("Trail", arrow.transform));
            var player = Go("MapPlayer", null, -9f, -4f);
            player.AddComponent<Animator>();
            var hand = Go("BowHand", player.transform, 0, 1.5f);
            var holder = Go("ArrowHolder", hand.transform);
            Go("BowString", hand.transform).Add<BowString>(
                "leftBow", Go("LeftBow", hand.transform, -0.5f, 0).transform,
                "rightBow", Go("RightBow", hand.transform, 0.5f, 0).transform,
                "handIK", Go("HandIK", hand.transform).transform,
                "ArrowHolder", holder.transform, "MaxDelta", 0.6f,
                "line", Go("StringLine", hand.transform).Add<LineRenderer>());
            var arc = Go("ArcLine", active: true);
            arc.AddComponent<LineRenderer>();
            player.Add<MapPlayer>("bowHand", hand.transform, "arrowHolder", holder.transform, "arrowPrefab", Prefab(arrow),
                "arcLine", arc.Add<ArcLine>("IsOn", true, "circlePrefab", Prefab(Go("ArcDot"))));

            var finger = Go("FingerTutorial");
            finger.AddComponent<SpriteRenderer>();
            finger.Add<FingerTutorial>("EaseType", Ease.Linear, "lineRender", Go("FingerLine", active: false).Add<LineRenderer>(),
                "startCircle", Go("FingerStart", active: false), "endCircle", Go("FingerEnd", active: false),
                "Start", new Vector3(-9f, -2f, 0), "End", new Vector3(-12f, -4f, 0));

            if (level == 40)
            {
                var rope = Go("Rope");
                rope.Add<Rope>("startPos", Go("RopeStart", null, 3f, 1f).transform, "endPos", Go("RopeEnd", null, 3f, -3f).transform,
                    "line", Go("RopeLine").Add<LineRenderer>());
                Go("Level40").Add<Level40>("easeType", Ease.Linear, "star1", Star(6f, -2f).transform, "star2", Star(10f, 2f).transform);
                var mover = Go("Mover", null, -3f, 3f, tag: TAGS.Obstacle);
                Collider<BoxCollider2D>(mover, false, new Vector2(0.5f, 2f));
                Tween(mover, DOTweenAnimationType.Move, new Vector3(0, 3f, 0), 2f, -1, LoopType.Yoyo, true);
                mover.Add<PauseDoTweenUltil>();
            }
            else
            {
                for (int i = 0; i <= (level - 1) % 3; i++)
                {
                    Star(3f + 3f * i, -4f + 1.5f * ((level + i) % 4));
                }
            }

            var arrowIcons = Go("ArrowIcons", canvas);
            for (int i = 1; i <= 5; i++)
            {
                Go("ArrowIcon" + i, arrowIcons.transform).Add<Image>();
            }
            var win = Go("WinDialog", canvas, active: false);
            Text("WinTitle", win.transform, "STAGE CLEAR");
            var callBack = Go("MoreArrowCallBackDialog", canvas, active: false);
            var over = Go("GameOverDialog", canvas, active: false);
            Text("GameOverTitle", over.transform, "GAME OVER");
            Go("MapUI", canvas).Add<MapUI>(
                "backButton", Button("BackButton", canvas),
                "stageText", Text("StageText", canvas),
                "arrowHodler", arrowIcons.transform,
                "winDialog", win.Add<WinDialog>("backButton", Button("WinBackButton", win.transform), "nextButton", Button("NextButton", win.transform),
                    "timeText", Text("WinTime", win.transform), "bonusCoinText", Text("WinBonusCoin", win.transform)),
                "moreArrowDialog", ContinueDialog<MoreArrowDialog>("MoreArrowDialog", canvas, "2 MORE ARROWS FOR 500 GOLD"),
                "moreLifeDialog", ContinueDialog<MoreLifeContinueDialog>("MoreLifeDialog", canvas, "CONTINUE?"),
                "gameOverDialog", over.Add<MapGameOverDialog>("menuButton", Button("GameOverMenuButton", over.transform), "replayButton", Button("GameOverReplayButton", over.transform)),
                "moreArrowCallBackDialog", callBack.Add<MoreArrowCallBackDialog>("arrowNumberText", Text("CallBackArrows", callBack.transform), "gotItButton", Button("GotItButton", callBack.transform)));
            Go("MapController").Add<MapController>();
        }
    }
}
