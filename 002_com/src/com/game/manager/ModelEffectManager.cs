/*
 * Colours and fades the models: ShowSpriteColorEffect tints every material of a model (grey for
 * a locked or dead one; nothing while it loads), ChangeAlpha makes it see-through with the transparent shader that Init
 * looks up at start.
 */
using UnityEngine;

namespace com.game.manager
{
    public class ModelEffectManager
    {
        private static Shader transparent;

        public static void Init()
        {
            transparent = Shader.Find("Transparent/Diffuse");
        }

        public static void ShowSpriteColorEffect(GameObject model, Color color)
        {
            if (model == null) return; // a model still loading: its callback tints it
            foreach (Renderer renderer in model.GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material material in renderer.materials)
                {
                    material.color = color;
                }
            }
        }

        /// <summary>Sets the alpha of the model's materials, of its children's too unless withChildren is false.</summary>
        public static void ChangeAlpha(GameObject model, float alpha, bool withChildren = true)
        {
            Renderer[] renderers = withChildren ? model.GetComponentsInChildren<Renderer>(true) : model.GetComponents<Renderer>();
            foreach (Renderer renderer in renderers)
            {
                foreach (Material material in renderer.materials)
                {
                    if (alpha < 1f && transparent != null)
                    {
                        material.shader = transparent;
                    }
                    Color color = material.color;
                    color.a = alpha;
                    material.color = color;
                }
            }
        }
    }
}
