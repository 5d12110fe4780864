/*
 * Measures frame rate on real time. Update counts frames, and once more than updateInterval
 * seconds have passed, it stores frames per elapsed second in fpsnum, which OnGUI draws each GUI
 * pass.
 */
using System;
using UnityEngine;

namespace com.game.utils
{
    public class FPS : MonoBehaviour
    {
        public static FPS instance;

        // It calculates frame rate every half a second.
        public float updateInterval = 0.5f;

        private float lastInterval; // Last interval end time
        private int frames = 0; // Frames over current interval
        private float lastUpdateMemory;
        public static String memory = "query mem";
        public int num;
        private float fpsnum;
        public float updateMemoryInterval = 5;
        void Start()
        {
            lastInterval = Time.realtimeSinceStartup;
            frames = 0;
            // Start publishes this component through the static instance.
            instance = this;
            num = 2;
            
        }

        bool showMemory = false;
        void OnGUI()
        {
            GUI.backgroundColor = Color.white;
            GUI.contentColor = Color.white;
            GUI.Box(new Rect(-55, -70, 100, 20), " FPS: " + fpsnum.ToString("f2"));
        }

        void Update()
        {
            ++frames;
            float currentTime = Time.realtimeSinceStartup;
            if (currentTime > lastInterval + updateInterval)
            {
                // For example, 31 frames over 0.52 seconds gives about 59.6, after which the count
                // and the window start again.
                fpsnum = ((float)frames) / (currentTime - lastInterval);
                frames = 0;
                lastInterval = currentTime;
            }
        }


    }
}
