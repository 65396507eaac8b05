// The host: plays Unity's part. Builds the scene, then reads standard input, a frame a line, and prints the screen.
//   a word is a button pressed in that frame; wait:S plays S seconds; gyro:X,Y sets the gyro's gravity;
//   walk:X,Z puts the player at that spot on the ground. Start with --vr for the VR game.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using MelsaVex.VRSystem;

namespace MelsaVex.Example
{
    static public class Program
    {
        static void Main(string[] args)
        {
            GeneralConfig.VR_ENABLED = args.Contains("--vr");
            EngineLoop.BuildScene = GameScene.Build;
            EngineLoop.LoadScene();
            EngineLoop.Frame();
            PrintScreen("start");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                float seconds = Time.deltaTime;
                foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    float[] values = word.Split(':', ',').Skip(1).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    if (word.StartsWith("wait:")) seconds = values[0];
                    else if (word.StartsWith("gyro:")) Input.gyro.gravity = new Vector3(values[0], values[1], 0);
                    else if (word.StartsWith("walk:")) HumanType.Singleton.transform.position = new Vector3(values[0], 0, values[1]);
                    else CrossPlatformInputManager.SetButtonDown(word);
                }
                EngineLoop.Play(seconds);
                PrintScreen(line);
            }
        }
        //------------------------------------------------------
        // the UI that is active and on the screen, the GUI labels, the cameras and the NPCs
        static void PrintScreen(string title)
        {
            Console.WriteLine("---- " + title);
            string images = string.Empty;
            foreach (GameObject o in EngineLoop.Objects.Where(o => o.activeInHierarchy && o.GetComponent<RectTransform>()))
            {
                Vector3 p = o.transform.position;
                if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;

                Text text = o.GetComponent<Text>();
                Image image = o.GetComponent<Image>();
                if (text) Console.WriteLine("  " + o.name + ": " + text.text.Replace("\n", " / "));
                if (image) images += " " + o.name + (image.sprite ? "[" + image.sprite.name + "]" : "") + (image.color.a < 1 ? string.Format("(alpha {0:F2})", image.color.a) : "");
            }
            Console.WriteLine("  images:" + images);
            Console.WriteLine("  gui: " + string.Join(" | ", GUI.labels));
            foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.GetComponent<CameraHandler>()))
            {
                Console.WriteLine("  camera at " + camera.transform.position + " looking " + camera.transform.eulerAngles + (camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled ? ", blurred" : ""));
            }
            foreach (HumanType npc in UnityEngine.Object.FindObjectsOfType<HumanType>().Where(h => h.LinkedActorTypeGeneratorPoint))
            {
                Console.WriteLine("  npc " + npc.name + " at " + npc.transform.position);
            }
        }
    }
}
