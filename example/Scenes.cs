// The host's part of Unity: it builds what the game keeps across scenes and each scene the game
// loads, by name, as the scene files would: objects, components, tags and the values the scripts
// rest on. Unset engine fields get blank objects named after the field (missing art is blank).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Launch()
    {
        // Build is handed to Loop before any scene is asked for, so each scene name loaded later,
        // the loading scene included, has a builder.
        Loop.SceneBuilder = Build;
        // The objects made here carry ExternalInterfaceHandler and SoundsHandler;
        // ExternalInterfaceHandler's Awake marks its object DontDestroyOnLoad.
        Loop.Build(() =>
        {
            Obj("ExternalInterface").AddComponent<ExternalInterfaceHandler>();
            // Fill leaves array fields alone, since none of its branches matches an array type, so
            // both clip arrays are set by hand: MenuMusic at index 0, GamePlayMusic at 1.
            var sounds = Fill(Obj("Sounds").AddComponent<SoundsHandler>());
            sounds._BGSounds = new[] { new AudioClip { name = "MenuMusic" }, new AudioClip { name = "GamePlayMusic" } };
            sounds._ArrowHit = new[] { new AudioClip { name = "_ArrowHit" } };
        });
        // LoadScene only stores the name in Loop.PendingScene; Loop.Step follows at once, before
        // Main reads its first input line.
        SceneManager.LoadScene("LoadingScene");
        Loop.Step();
    }

    public static void Build(string scene)
    {
        // MenuScene and San_Menu build the same objects; any other unknown name only logs a line
        // and builds nothing.
        switch (scene)
        {
            case "LoadingScene": Obj("Loading").AddComponent<LoadingHandler>(); break;
            case "MenuScene": case "San_Menu": Menu(); break;
            case "San_Upgrade": Upgrade(); break;
            case "San_GamePlay": GamePlay(); break;
            default: Debug.Log("No scene named " + scene); break;
        }
    }

    static void Menu()
    {
        // The pages keep this order in mg_UIObjs: 0 MainPage, 1 SettingsPage, 2 StorePage, so
        // ShopHandler lands on StorePage.
        var pages = new[] { "MainPage", "SettingsPage", "StorePage" }.Select(n => Obj(n).AddComponent<PageAnimHandler>().gameObject).ToArray();
        Fill(pages[2].AddComponent<ShopHandler>());
        var menu = Obj("Menu").AddComponent<MenuHandler>();
        menu.mg_UIObjs = pages;
        // Children InappText1..InappText4 of Menu, each with a Text, fill Text_InappText in that
        // order.
        menu.Text_InappText = Many("InappText", 4, menu.gameObject).Select(o => o.AddComponent<Text>()).ToArray();
        // Fill comes after the hand-set fields because it only touches fields still null.
        Fill(menu);
        Fill(Obj("Purchase").AddComponent<PurchaseCheck>());
        Fill(Obj("Coins").AddComponent<UpdateCoinCount>());
        Fill(Obj("MoreGamesCount").AddComponent<UpdateMoregamesCount>());
        Obj("Button").AddComponent<UIButtonClickAnimation>().mf_EffectVal = 0.2f;
    }

    static void Upgrade()
    {
        // Fifteen root-level locks, Lock1..Lock15; Check_BtnVis shows index i while i + 1 exceeds
        // iUnlockLevels, so with 3 unlocked, Lock4..Lock15 show.
        Obj("Levels").AddComponent<LevelSelectionHandler>().mg_Locks = Many("Lock", 15, null);
        var up = Obj("Upgrade").AddComponent<UpgradeManager>();
        var go = up.gameObject;
        up.mg_Btns = Obj("mg_Btns", go).AddComponent<PageAnimHandler>().gameObject;
        up.mg_Upgrade = Obj("mg_Upgrade", go).AddComponent<PageAnimHandler>().gameObject;
        up.mg_Store = Obj("mg_Store", go).AddComponent<PageAnimHandler>().gameObject;
        up.mg_Levelselect = Obj("mg_Levelselect", go).AddComponent<PageAnimHandler>().gameObject;
        up.mg_Stage = Obj("mg_Stage", go);
        up.mg_Stage.AddComponent<RotateObject>().RoteationSpeed = 30;
        // Twenty inactive vehicles; the cost at index i is i * 1000, so Vehicle1 costs 0 and
        // Vehicle5 costs 4000.
        up.mg_Vehicles = Many("Vehicle", 20, go, false);
        up.mi_VehicleCost = Enumerable.Range(0, 20).Select(i => i * 1000).ToArray();
        // The Select index counts from 0 while names count from 1: CarPoint1 sits at (0, 2, -6),
        // CarPoint3 at (20, 2, -6).
        up.Car_Posi = Many("CarPoint", 20, go).Select((o, i) => { o.transform.position = new Vector3(i * 10, 2, -6); return o.transform; }).ToArray();
        up.Text_InappText = Many("InappText", 4, go).Select(o => o.AddComponent<Text>()).ToArray();
        up.mg_BtnPrev = Obj("mg_BtnPrev", go);
        up.mg_BtnPrev.AddComponent<Image>();
        up.mg_UAVehicles = Obj("mg_UAVehicles", go, false);
        up.mg_UALevels = Obj("mg_UALevels", go, false);
        Fill(up);
    }

    static void GamePlay()
    {
        // Tagged GameCamera; its four camera points run from distance 6, height 2 to distance 9,
        // height 5.
        var follow = Obj("GameCamera", null, true, "GameCamera").AddComponent<CameraSmoothFollow>();
        follow.gameObject.AddComponent<Camera>();
        follow._cameraPoints = Values(4);
        var cars = Obj("Cars").AddComponent<InGameCarHandler>();
        // Car1..Car20 fill indices 0..19, so a StaticVariables.iSelectedCar of 0 picks Car1; all
        // twenty start active under Cars.
        cars.mg_Vehicles = Enumerable.Range(1, 20).Select(n => Car("Car" + n, n, cars.gameObject, true)).ToArray();

        var ui = Obj("InGameUI").AddComponent<InGameUIHandler>();
        var go = ui.gameObject;
        ui._mat = new Material { name = "_mat" };
        ui._textures = Enumerable.Range(1, 3).Select(i => new Texture { name = "Texture" + i }).ToArray();
        // Each inactive level's save point starts as its own StartPoint child; revive reads
        // _Levels[iCurrentLevel - 1], so level 1 means Level1.
        ui._Levels = Many("Level", 15, null, false);
        foreach (var level in ui._Levels)
            level.AddComponent<SavePointHandler>().mg_CurrentSavePoint = Obj("StartPoint", level);
        // Of the seven popups only obj_VS starts active.
        ui.obj_VS = Popup("obj_VS", go, true);
        ui.obj_Shop = Popup("obj_Shop", go, false);
        ui.obj_FreeCash = Popup("obj_FreeCash", go, false);
        ui.obj_LC = Popup("obj_LC", go, false);
        ui.obj_LF = Popup("obj_LF", go, false);
        ui.obj_Rate = Popup("obj_Rate", go, false);
        ui.obj_Share = Popup("obj_Share", go, false);
        ui.obj_InGame = Obj("obj_InGame", go, false);
        ui.obj_Pause = Obj("obj_Pause", go, false);
        ui.mg_HelpObj = Obj("mg_HelpObj", go, false);
        ui.mg_TaskObj = Obj("mg_TaskObj", go, false);
        ui.Airtime_val = Obj("Airtime_val", go, false);
        // The button is a child of PlusButtonHolder, and the click animation goes on that holder,
        // reached through the button's parent.
        ui.obj_PlusButton = Obj("obj_PlusButton", Obj("PlusButtonHolder", go));
        ui.obj_PlusButton.transform.parent.gameObject.AddComponent<UIButtonClickAnimation>().mf_EffectVal = 0.2f;
        ui._Player = Obj("MyChar", go);
        ui._Player.AddComponent<Animator>();
        ui.mg_Stars = Many("LevelStar", 3, go, false);
        ui.mg_DbleRewardObj = Obj("mg_DbleRewardObj", go);
        ui.mg_ReviveObj = Obj("mg_ReviveObj", go);
        // Both start flat, with y scale 0.
        ui.mg_DbleRewardObj.transform.localScale = ui.mg_ReviveObj.transform.localScale = new Vector3(1, 0, 1);
        ui._camScript = follow;
        // Fill gives the controls' unset steeringWheel and buttons fields blank children of
        // MobileControls, which ControlsSet then switches on or off.
        ui.script_RCC_Mobile = Fill(Obj("MobileControls").AddComponent<RCC_MobileButtons>());
        // Runs last, so only fields left null above get blank children of InGameUI.
        Fill(ui);

        var finishCam = Obj("FinishCam", null, true, "FinishCam").AddComponent<FinishCameraHandler>();
        finishCam.mpart_Effects = Many("FinishEffect", 2, finishCam.gameObject).Select(o => o.AddComponent<ParticleSystem>()).ToArray();
        Obj("Quality").AddComponent<QualitySettingsInGame>();
        var heli = Obj("Helicopter").AddComponent<HelicopterController>();
        // HeliEnd is a root object, so the flight ends at the fixed point (0, 30, 200).
        heli.mt_EndPoint = Obj("HeliEnd").transform;
        heli.mt_EndPoint.position = new Vector3(0, 30, 200);
        Obj("HeliTrigger", heli.gameObject);
        // The finish camera is a separate active root object whose Camera child, FinishCameraView,
        // starts inactive.
        var finish = Obj("Finish", null, true, "Finish").AddComponent<TriggerForFinishCamera>();
        finish.mg_finishCamera = Obj("FinishCamera");
        Obj("FinishCameraView", finish.mg_finishCamera, false).AddComponent<Camera>();
        var lights = Obj("Lights").AddComponent<LightsBlink>();
        lights.waitDelay = 0.5f;
        lights.startDelay = 1f;
        Obj("Bulb", lights.gameObject);
        var lamp = Obj("Lamp").AddComponent<LightsBlink>();
        lamp.gameObject.AddComponent<Renderer>();
        lamp.waitDelay = 0.5f;
        Obj("Windmill").AddComponent<RotateObject>().RoteationSpeed = 90;

        // The intro car is number 0: placed at x = 0, given iVehicleNo 0, made kinematic and given
        // the game camera.
        var intro = Obj("Intro").AddComponent<IntroScript>();
        intro.transform.position = new Vector3(0, 0, -50);
        intro._car = Car("IntroCar", 0, intro.gameObject, false);
        // GetComponent finds a Rigidbody because Car adds one as its last step.
        intro._car.GetComponent<Rigidbody>().isKinematic = true;
        intro._car.GetComponent<VehicleController>()._camScript = follow;
        intro._carDummy = Obj("IntroDummy", intro.gameObject);
        intro._objRotator = Obj("IntroRotator", intro.gameObject);
    }

    /// <summary>
    /// Each car is tagged Player and placed at x = number * 8, so Car3 sits at (24, 0, 0); its
    /// seven camera values run from distance 6, height 2 to distance 12, height 8.
    /// </summary>
    static GameObject Car(string name, int number, GameObject parent, bool active)
    {
        var car = Obj(name, parent, active, "Player");
        car.transform.position = new Vector3(number * 8, 0, 0);
        var vehicle = car.AddComponent<VehicleController>();
        // The level's price list holds ten cars: only Car1..Car10 can be walked up to; the rest stay 0.
        vehicle.iVehicleNo = number <= 10 ? number : 0;
        vehicle._cameraVal = Values(7);
        vehicle._carDOOR = Obj("Door", car, false);
        vehicle._carOpenPos = Obj("OpenPos", car).transform;
        vehicle.obj_Fire = Obj("Fire", car, false);
        vehicle.obj_CollisionEffect = Obj("CollisionEffect", car, false);
        vehicle.mpart_Booster = Many("Booster", 2, car).Select(o => o.AddComponent<ParticleSystem>()).ToArray();
        // The car controller starts disabled, with fixed tuning values.
        var controller = car.AddComponent<RCC_CarControllerV3>();
        controller.enabled = false;
        controller.maxspeed = 200;
        controller.minEngineRPM = 1000;
        controller.maxEngineRPM = 7000;
        controller.engineTorque = 3000;
        controller.brakeTorque = 2000;
        car.AddComponent<Rigidbody>();
        return car;
    }

    /// <summary>
    /// Point i gets distance 6 + i and height 2 + i; count 4 gives (6, 2), (7, 3), (8, 4), (9, 5).
    /// </summary>
    static CameraValues[] Values(int count)
    {
        return Enumerable.Range(0, count).Select(i => new CameraValues { _fDistance = 6 + i, _fHeight = 2 + i }).ToArray();
    }

    /// <summary>
    /// A popup holds a PopUpAnimationHandler, a &lt;name&gt;_BG child with a CanvasGroup, and one
    /// &lt;name&gt;_Button child as its only scaling button.
    /// </summary>
    static GameObject Popup(string name, GameObject parent, bool active)
    {
        var page = Obj(name, parent, active);
        var anim = page.AddComponent<PopUpAnimationHandler>();
        anim.canvas_BG = Obj(name + "_BG", page).AddComponent<CanvasGroup>();
        anim.obj_ScalingButtons = new[] { Obj(name + "_Button", page) };
        return page;
    }

    /// <summary>
    /// A null parent leaves the object at the root; SetActive comes after parenting.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject[] Many(string name, int count, GameObject parent, bool active = true)
    {
        // Names count from 1: a count of 3 gives Lock1, Lock2, Lock3.
        return Enumerable.Range(1, count).Select(i => Obj(name + i, parent, active)).ToArray();
    }

    /// <summary>Gives each unset engine field, public or serialized, a blank object named after it.</summary>
    static T Fill<T>(T component) where T : Component
    {
        foreach (var f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var type = f.FieldType;
            // Skips fields already set, non-public fields without SerializeField, and types
            // outside the UnityEngine namespaces or with no namespace; value-type fields never
            // read as null, so they are skipped too.
            if (f.GetValue(component) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || type.Namespace?.StartsWith("UnityEngine") != true) continue;
            // GameObject and Transform fields get a bare child, other Component types a child
            // carrying that component, and any other UnityEngine.Object a loose instance; arrays
            // match none and stay null.
            if (type == typeof(GameObject)) f.SetValue(component, Obj(f.Name, component.gameObject));
            else if (type == typeof(Transform)) f.SetValue(component, Obj(f.Name, component.gameObject).transform);
            else if (typeof(Component).IsAssignableFrom(type)) f.SetValue(component, Obj(f.Name, component.gameObject).AddComponent(type));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // Activator.CreateInstance needs a public parameterless constructor on the field's
                // type.
                var blank = (UnityEngine.Object)Activator.CreateInstance(type);
                blank.name = f.Name;
                f.SetValue(component, blank);
            }
        }
        // Returns the same component so calls can chain, as in Launch and GamePlay.
        return component;
    }
}
