/*
 * Static helpers that make the handset vibrate, keep the screen from sleeping while the app keeps
 * running in the background, and swap a material's shader by name.
 */
using System;
using UnityEngine;

namespace com.game.utils
{
    public class PhoneUtil
    {
        public PhoneUtil()
        {
        }

         /// <summary>
         /// 触发震动
         /// </summary>
        public static void Vibrate()
        {
            Handheld.Vibrate();
        }
        /// <summary>
        /// 防止手机睡眠,游戏持续运行
        /// </summary>
        public static void DonotSleep()
        {
            Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
            Application.runInBackground = true;
        }
    }
}

namespace Com.Game.Utils
{
    public class ShaderUtils
    {
        public static void RefreshShader(Material material, String shaderName)
        {
            // The material keeps its current shader unless it already has one and Shader.Find
            // returns a match for shaderName.
            Shader shader = material.shader;
            if (shader != null)
            {
                Shader newShader = Shader.Find(shaderName);
                if (newShader != null)
                {
                    material.shader = newShader;
                }
            }
        }
    }
}
