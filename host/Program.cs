using System;
using System.Diagnostics;
using System.Threading;
using Planet.DI;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenject;

namespace Host
{
    /// <summary>
    /// The start: does the engine's part and no more. It lays out the scene objects the game looks
    /// up by name, runs a SceneContext with SceneInstaller, then runs frames at the game's target
    /// frame rate until the game quits, the frame count given on the command line runs out or Ctrl+C is pressed;
    /// then it quits as the engine does (OnApplicationQuit) and ends the process, whatever threads the game left.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Scene objects named by the code: GameObject.Find names and the ScenePath values views
        /// are put under.
        /// </summary>
        private static readonly string[] ScenePaths =
        {
            "Scripts",
            "UIRoot/ModalWindowsPanel",
            "UIRoot/Game/HUD",
            "UIRoot/Game/Toolbox/Shared",
            "UIRoot/Game/Windows",
            "UIRoot/Shared",
            "UIRoot/MainMenu",
            "UIRoot/Tutorial/Outline",
            "Entities/Mobs",
            "Entities/ThrowableItems",
            "Entities/TNTs",
            "Entities/SplashItems",
            "Entities/Souls",
            "Entities/NPC",
            "Entities/LightningEntities",
            "Entities/FallingBlocks",
            "Entities/Enemies",
            "Entities/DroppableItems",
            "Entities/ArrowItems",
            "PoolableObject",
            "Map",
            "Player",
            "ActiveGameObject/Sky",
            "ActiveGameObject/Clouds",
            "Sky/Stars/Stars",
            "AudioPoolContainer",
            "ParticlePoolContainer/Explosion",
            "ParticlePoolContainer/Torch",
            "ParticlePoolContainer/RedstoneWireParticle",
            "ParticlePoolContainer/RedstoneTorch",
            "ParticlePoolContainer/PrivateChest",
            "ParticlePoolContainer/LitRedstoneOre",
            "ParticlePoolContainer/Lava",
            "ParticlePoolContainer/Furnace",
            "ParticlePoolContainer/FireBlock",
            "ParticlePoolContainer/Fertilizer",
            "ParticlePoolContainer/ExplosionCauldron",
            "ParticlePoolContainer/Cauldron",
            "ParticlePoolContainer/BrewingStand"
        };

        private static volatile bool s_Stop;

        public static void Main(string[] args)
        {
            var frames = args.Length > 0 ? int.Parse(args[0]) : -1;
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                s_Stop = true;
            };

            // The game's online server can't be had either: its stand-in answers on 127.0.0.1:7777, where the
            // bundled configuration points, unless a server already listens there.
            try
            {
                GameServer.Server.Start(7777);
            }
            catch (System.Net.Sockets.SocketException)
            {
            }

            Boot();

            var clock = Stopwatch.StartNew();
            var next = 0.0;
            for (var frame = 0; !s_Stop && (frames < 0 || frame < frames); frame++)
            {
                EngineLoop.RunFrame();
                if (EngineLoop.QuitRequested)
                {
                    break;
                }

                if (Application.targetFrameRate > 0)
                {
                    next += 1000.0 / Application.targetFrameRate;
                    var wait = next - clock.Elapsed.TotalMilliseconds;
                    if (wait > 0)
                    {
                        Thread.Sleep(TimeSpan.FromMilliseconds(wait));
                    }
                }
            }

            // The engine ends its process after the quit, whatever threads the game still runs (a
            // single-player world's autosave thread is a foreground one).
            Application.Quit();
            Environment.Exit(0);
        }

        /// <summary>
        /// Lays out the scene and runs its SceneContext, as the engine does when the scene loads.
        /// </summary>
        public static SceneContext Boot()
        {
            foreach (var path in ScenePaths)
            {
                CreatePath(path);
            }

            // NGUI's root: the root component and a panel, with a child holding the UI camera.
            var uiRoot = CreatePath("UIRoot");
            uiRoot.AddComponent<UIRootInheritor>();
            uiRoot.AddComponent<UIPanel>();
            var camera = new GameObject("Camera");
            camera.transform.SetParent(uiRoot.transform, false);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();

            var context = new SceneContext();
            context.Installers.Add(new SceneInstaller());
            context.Run();
            return context;
        }

        private static GameObject CreatePath(string path)
        {
            GameObject parent = null;
            foreach (var name in path.Split('/'))
            {
                var existing = parent == null ? GameObject.Find("/" + name) : parent.transform.Find(name)?.gameObject;
                if (existing == null)
                {
                    existing = new GameObject(name);
                    if (parent != null)
                    {
                        existing.transform.SetParent(parent.transform, false);
                    }
                }

                parent = existing;
            }

            return parent;
        }
    }
}
