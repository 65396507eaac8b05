using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using MelsaVex.Example;
using MelsaVex.VRSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelsaVex.Tests
{
    // The scripts keep their state in statics: each test starts a new game in the example's scene,
    // with a new savegame folder, and reads the log.
    public class GameTest : IDisposable
    {
        /// <summary>
        /// Everything written to the console during a test collects here, so tests can assert on
        /// the log text.
        /// </summary>
        protected StringWriter log = new StringWriter();
        TextWriter console = Console.Out;

        public GameTest()
        {
            // Each test gets its own random savegame folder under the temp path, so no save leaks
            // into the next test. Dispose deletes it.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The handlers keep themselves in statics. Clearing them forces the new scene to
            // create fresh ones.
            SavegamesHandler.Singleton = null;
            AdversitingHandler.Singleton = null;
            SystemDefines.WE_ARE_ON_SHOPPING = false;
            SystemDefines.WE_ARE_ON_SELECTING_WEAPON = false;
            SystemDefines.WE_ARE_ON_VR_MENU = true;
            AdvertisingConfig.ADVERTISING_ENABLED = false;
            Advertisement.ready = true;
            Advertisement.result = ShowResult.Finished;
            Input.gyro.gravity = Vector3.zero;
            Console.SetOut(log);
            // Must be set before Start, because LoadScene builds the scene through this delegate.
            EngineLoop.BuildScene = GameScene.Build;
        }

        protected void Start(bool vr = false)
        {
            GeneralConfig.VR_ENABLED = vr;
            EngineLoop.LoadScene();
            EngineLoop.Frame();
        }

        /// <summary>
        /// First throws if no object has that name. If names repeat, the earliest object wins.
        /// </summary>
        protected static GameObject Find(string name) { return EngineLoop.Objects.First(o => o.name == name); }

        protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }

        protected static bool Active(string name) { return Find(name).activeInHierarchy; }

        /// <summary>
        /// The button only counts once a frame runs, so every press is followed by one frame.
        /// </summary>
        protected static void Press(string button)
        {
            CrossPlatformInputManager.SetButtonDown(button);
            EngineLoop.Frame();
        }

        protected static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Positions come from float math, so they are compared within 0.01 units rather than
            // exactly.
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
        }

        protected static SavegameParameters Saved { get { return SavegamesHandler.Singleton.parameters; } }

        public void Dispose()
        {
            // Put the real console back before deleting the folder, so later output is not
            // captured into a disposed test's log.
            Console.SetOut(console);
            if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
        }
    }
}
