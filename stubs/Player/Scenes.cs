// Stand-in for the game's scene and prefab files: each scene is built in code in its plainest
// working form, with the links that the inspector would hold. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace ConsolePlayer
{
    public static class Scenes
    {
        public static void Build(string scene)
        {
            if (scene == "Menu")
                BuildMenu();
            else
                BuildMap();
        }

        static void BuildMenu()
        {
            GameObject root = new GameObject("GameRoot");
            GameRoot gameRoot = root.AddComponent<GameRoot>();
            root.AddComponent<AudioSourceManager>().clips = Array.ConvertAll(new[] { Other.buttonClick, Other.BGM, Other.GameOver }, Asset<AudioClip>);
            gameRoot.MapName = new[] { "Harbor", "Desert", "Snow", "Forest" };
            gameRoot.mapSprites = Array.ConvertAll(gameRoot.MapName, Asset<Sprite>);
            gameRoot.WeaponSprites = Array.ConvertAll(Data.weaponName, Asset<Sprite>);
            gameRoot.PlayerGameObject = PlayerPrefab("Player", 5);
            gameRoot.PlayerGameObjectJuji = PlayerPrefab("SniperPlayer", 0);
            gameRoot.AIteam1 = SoldierPrefab("Ally", 1);
            gameRoot.AIteam2 = new[] { SoldierPrefab("Enemy", 2) };
            gameRoot.bombGameObject = BombPrefab();
            gameRoot.hostageObject = HostagePrefab();

            Transform canvas = new GameObject("Canvas").transform;
            Panel<StartPanel>(canvas);
            Panel<MenuPanel>(canvas);
            Panel<SetPanel>(canvas).SensitivitySlider.maxValue = 5;
            Panel<ShopPanel>(canvas);
            Panel<WeaponPanel>(canvas);
            Panel<LevelPanel>(canvas, (panel, ui) =>
            {
                panel.load = Child(panel.transform, "load").gameObject;
                panel.load.SetActive(false);
                Nest(Child(ui, "imgGameScene"), "btnMap0 btnMap1 btnMap2 btnMap3 btnMapLocekd0 btnMapLocekd1 btnMapLocekd2 btnMapLocekd3 txtMapName0 txtMapName1 txtMapName2 txtMapName3 txtMapPrice0 txtMapPrice1 txtMapPrice2 txtMapPrice3 imgCurrentMapBG btnSceneNext");
                Transform play = Child(ui, "imgGamePlay");
                Nest(play, "imgCurrentMap txtCurrentMapName btnMode0 btnMode1 btnMode2 btnMode3 btnMode4 imgCurrentModeBG btnPlay");
                Nest(Child(play, "imgGameTeam"), "btnSubEnemyNum btnAddEnemyNum btnSubTime btnAddTime txtTeamEnemyNum txtTeamTime txtTeamDes");
                Transform levels = Child(play, "imgGameLevel");
                Nest(levels, "btnLevelPre btnLevelNext txtLevelDes imgCurrentLevel");
                panel.btnLevels = new Button[10];
                panel.txtLevels = new Text[10];
                panel.imgLockeds = new Image[10];
                for (int i = 0; i < 10; i++)
                {
                    panel.btnLevels[i] = Add<Button>(levels, "btnLevel" + (i + 1), 100 * i, -100);
                    panel.txtLevels[i] = Add<Text>(panel.btnLevels[i].transform, "txtLevel" + (i + 1));
                    panel.imgLockeds[i] = Add<Image>(panel.btnLevels[i].transform, "imgLocked" + (i + 1));
                }
            });
            Panel<SharePanel>(canvas);
            Panel<PopuPanel>(canvas);
            MessageWindow message = Add<MessageWindow>(canvas, "MessageWindow");
            Link(message, message.transform);
        }

        static void BuildMap()
        {
            GameMgr mgr = new GameObject("GameMgr").AddComponent<GameMgr>();
            for (int l = 0; l < 3; l++)
            {
                Level level = Add<Level>(mgr.transform, "Level" + (l + 1));
                level.gameObject.SetActive(false);
                level.playerPoint = Child(level.transform, "playerPoint");
                level.spawnEnemyPoint = new List<Transform>();
                for (int i = 0; i < 6; i++)
                    level.spawnEnemyPoint.Add(Child(level.transform, "spawnEnemyPoint", -25 + 10 * i, 0, 45 + 5 * (i % 2) + 5 * l));
                level.bombPoint = Points(level.transform, "bombPoint", 6, 15 + l);
                level.team1SpawnPoint = Points(level.transform, "team1SpawnPoint", 3, -3);
                level.team2SpawnPoint = Points(level.transform, "team2SpawnPoint", 10, 50);
                level.HostageList = Points(level.transform, "HostagePoint", 8, 20 + l);
            }
            ParkourTrigger parkour = Add<ParkourTrigger>(null, "Parkour", 4, 0, 8);
            // Collider here is a sphere with a radius and can be added as is; Unity's Collider has
            // no radius, and a SphereCollider would be needed.
            Collider step = parkour.gameObject.AddComponent<Collider>();
            step.isTrigger = true;
            step.radius = 1;
            parkour.endPosition = new Vector3(4, 3, 10);
            parkour.climb = true;
            Add<Surface>(null, "Ledge", 4, 1, 10).gameObject.AddComponent<Collider>().radius = 2;
            Add<Surface>(null, "Rock", -6, 1, 12).gameObject.AddComponent<Collider>().radius = 1.5f;

            Transform canvas = new GameObject("Canvas").transform;
            PlayControll hud = Add<PlayControll>(canvas, "PlayControll");
            foreach (string name in new[] { "btnJump", "btnWeapon", "btnCrouch", "btnAim", "btnReload", "btnGrenade" })
                Add<Button>(hud.transform, name);
            Add<Text>(hud.transform.FindChild("btnReload"), "txtAmmo");
            Add<Text>(hud.transform.FindChild("btnGrenade"), "txtGrenade");
            Link(hud, hud.transform);
            hud.AimpointRed.gameObject.AddComponent<Image>().gameObject.SetActive(false);
            hud.Snipe.AddComponent<Image>();
            hud.CameraSlider.value = 0.5f;
            TouchMove move = Add<TouchMove>(canvas, "TouchMove");
            move.moveJoys = Add<Joystick>(Add<Image>(move.transform, "JoystickBG").transform, "Joystick");
            move.moveJoys.gameObject.AddComponent<Image>();
            move.moveJoys.transform.parent.gameObject.SetActive(false);
            TouchRotate rotate = Add<TouchRotate>(canvas, "TouchRotate");
            rotate.touch = Add<Image>(rotate.transform, "touch");
            rotate.Shoot = Add<Image>(rotate.transform, "Shoot", 1700, 300);
            rotate.Shoot.rectTransform.sizeDelta = new Vector2(200, 200);
            Panel<GamePanel>(canvas, (panel, ui) => Child(Child(ui, "BombProgress"), "imgBombProgress"));
            Panel<PausePanel>(canvas).SensitivitySlider.maxValue = 5;
            Panel<OverPanel>(canvas, (panel, ui) => Nest(Child(ui, "imgRate"), "btnClose btnRate")).imgRate.gameObject.SetActive(false);

            BulletPool bullets = new GameObject("BulletPool").AddComponent<BulletPool>();
            bullets.bullet = Engine.MakeAsset(new GameObject("Bullet"));
            bullets.maxBulletNum = 20;
            string[] marks = { "BulletHole", "Spark", "Blood" };
            BulletMarkManager markManager = new GameObject("BulletMarkManager").AddComponent<BulletMarkManager>();
            markManager.marks = new BulletMarks[marks.Length];
            for (int i = 0; i < marks.Length; i++)
                markManager.marks[i] = new BulletMarks { surface = (SurfaceType)i, particleName = marks[i], sounds = new[] { Asset<AudioClip>("Impact") } };
            Link(markManager, markManager.transform);
            PoolManager pool = new GameObject("PoolManager").AddComponent<PoolManager>();
            List<GameObject> prefabs = new List<GameObject> { GrenadePrefab(), Engine.MakeAsset(new GameObject("ExplosionPlay")) };
            foreach (string mark in marks)
                prefabs.Add(Engine.MakeAsset(new GameObject(mark)));
            pool.prefabs = prefabs.ToArray();
        }

        static GameObject PlayerPrefab(string name, float speed)
        {
            GameObject player = new GameObject(name);
            player.tag = "Player";
            player.layer = 9;
            player.AddComponent<Collider>();
            player.AddComponent<HealthController>();
            player.AddComponent<MouseController>();
            MoveController move = player.AddComponent<MoveController>();
            move.speed = speed;
            move.head = Child(player.transform, "Head", 0, 1.5f, 0);
            move.head.gameObject.AddComponent<MouseController>().yaw = false;
            move.head.gameObject.AddComponent<Camera>();
            Link(move.head.gameObject.AddComponent<WeaponsManager>(), move.head);
            return Engine.MakeAsset(player);
        }

        /// <summary>
        /// Feet at the root, which takes blasts; body and head colliders above it take bullets.
        /// </summary>
        static GameObject SoldierPrefab(string name, int team)
        {
            GameObject go = new GameObject(name);
            go.layer = 11;
            go.AddComponent<Rigidbody>();
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<Animator>();
            Soldier soldier = go.AddComponent<Soldier>();
            soldier.team = team;
            Hurtable(go, 0.5f, soldier);
            Hurtable(Child(go.transform, "Body", 0, 1, 0).gameObject, 0.7f, soldier);
            Hurtable(Child(go.transform, "Head", 0, 1.9f, 0).gameObject, 0.2f, soldier).tag = "Head";
            Link(soldier, go.transform);
            return Engine.MakeAsset(go);
        }

        static GameObject BombPrefab()
        {
            GameObject bomb = new GameObject("Bomb");
            Collider zone = bomb.AddComponent<Collider>();
            zone.isTrigger = true;
            zone.radius = 3;
            bomb.AddComponent<BombObject>();
            Link(bomb.AddComponent<MapMarker>(), bomb.transform);
            return Engine.MakeAsset(bomb);
        }

        static GameObject HostagePrefab()
        {
            GameObject go = new GameObject("Hostage");
            Collider touch = go.AddComponent<Collider>();
            touch.isTrigger = true;
            touch.radius = 1;
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<Animator>();
            Hostage hostage = go.AddComponent<Hostage>();
            GameObject body = Hurtable(Child(go.transform, "Body", 0, 1, 0).gameObject, 0.6f, hostage);
            body.layer = 11;
            Rigidbody rig = body.AddComponent<Rigidbody>();
            rig.isKinematic = true;
            hostage.rigs = new[] { rig };
            Link(hostage, go.transform);
            return Engine.MakeAsset(go);
        }

        static GameObject GrenadePrefab()
        {
            GameObject grenade = new GameObject("Grenade");
            grenade.AddComponent<Collider>().radius = 0.1f;
            grenade.AddComponent<Rigidbody>();
            grenade.AddComponent<ExplosiveObject>().blastMask = -1;
            return Engine.MakeAsset(grenade);
        }

        static GameObject Hurtable(GameObject go, float radius, DamageBase owner)
        {
            go.AddComponent<Collider>().radius = radius;
            Surface surface = go.AddComponent<Surface>();
            surface.surfaceType = SurfaceType.Flesh;
            surface.damageBase = owner;
            return go;
        }

        static T Asset<T>(string name) where T : UnityEngine.Object, new()
        {
            return new T { name = name };
        }

        static Transform Child(Transform parent, string name, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go.transform;
        }

        static T Add<T>(Transform parent, string name, float x = 0, float y = 0, float z = 0) where T : Component, new()
        {
            return Child(parent, name, x, y, z).gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Two points, mirrored left and right.
        /// </summary>
        static List<Transform> Points(Transform level, string name, float x, float z)
        {
            return new List<Transform> { Child(level, name, -x, 0, z), Child(level, name, x, 0, z) };
        }

        /// <summary>
        /// Empty objects in a row, named for the fields that Link then fills.
        /// </summary>
        static void Nest(Transform parent, string names)
        {
            string[] list = names.Split(' ');
            for (int i = 0; i < list.Length; i++)
                Child(parent, list[i], 100 * i);
        }

        static T Panel<T>(Transform canvas, Action<T, Transform> layout = null) where T : MonoBehaviour, new()
        {
            T panel = Add<T>(canvas, typeof(T).Name);
            Transform ui = Child(panel.transform, "UIGameObject");
            typeof(T).GetField("UIGameObject").SetValue(panel, ui.gameObject);
            if (layout != null)
                layout(panel, ui);
            Link(panel, ui);
            return panel;
        }

        /// <summary>
        /// Fills each empty public Component or GameObject field as the inspector would: with the
        /// object of that name under the script, or the component already on the script's object,
        /// or else a new child of under named after the field. New scripts are linked in turn.
        /// </summary>
        static void Link(Component script, Transform under)
        {
            int row = 0;
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = f.FieldType;
                if ((type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                    || f.IsDefined(typeof(HideInInspector)) || (UnityEngine.Object)f.GetValue(script) != null)
                    continue;
                Transform found = Find(script.transform, f.Name);
                if (type == typeof(GameObject))
                {
                    f.SetValue(script, (found ?? Child(under, f.Name, 0, -40 * row++)).gameObject);
                    continue;
                }
                Component c = found != null ? Get(found, type) : typeof(Transform).IsAssignableFrom(type) ? null : Get(script.transform, type);
                if (c == null)
                {
                    // An unassigned field gets a new child here; in a Unity scene a reference left
                    // unassigned stays null.
                    Transform t = found ?? Child(under, f.Name, 0, -40 * row++);
                    c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(t.gameObject, null);
                    if (c is Slider)
                    {
                        // A slider spans x 0 to 100.
                        t.localPosition = new Vector3(50, t.localPosition.y, 0);
                        ((RectTransform)t).sizeDelta = new Vector2(100, 20);
                    }
                    if (c is MonoBehaviour && type.Assembly != typeof(GameObject).Assembly)
                        Link(c, t);
                }
                f.SetValue(script, c);
            }
        }

        static Component Get(Transform t, Type type)
        {
            return Array.Find(t.GetComponents<Component>(), type.IsInstanceOfType);
        }

        static Transform Find(Transform t, string name)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.name == name)
                    return child;
                Transform deeper = Find(child, name);
                if (deeper != null)
                    return deeper;
            }
            return null;
        }
    }
}
