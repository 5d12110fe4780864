/*
 * Keeps a follow effect over an NPC whose id can be changed at any time. Setting EffectId hides
 * the old effect and, for ids above zero, creates a new one through EffectMgr.
 */
using UnityEngine;
using com.game.module.effect;

public class TaskNpcEffect : MonoBehaviour
{
    public com.u3d.bases.display.BaseDisplay Display { get; set; }

    private int effectId;


    public int EffectId
    {
        get { return effectId; }
        set
        {
            if (effectId == value)
            {
                return;
            }

            // If no BoxCollider is found, the value is not stored, so a later set with the same id
            // tries again.
            BoxCollider box = transform.GetComponentInChildren<BoxCollider>();
            if (box == null)
            {
                return;
            }

            effectId = value;
            OnDestroy();

            if (effectId > 0)
            {
                Vector3 position = Vector3.zero;
                // The height is the collider top scaled by GoCloth's Y scale plus 0.5. For
                // example, center 1, size 2 and scale 1.5 give 3.5.
                position.y = (box.center.y + box.size.y * 0.5f) * Display.GoCloth.transform.localScale.y + 0.5f;
                EffectMgr.Instance.CreateMainFollowEffect(effectId.ToString(), gameObject, position, true, null, EffectCreateCallback, true, false, true);
            }
        }
    }
    private GameObject effect;

    private void EffectCreateCallback(GameObject effectObj)
    {
        effect = effectObj;
    }

    void OnDestroy()
    {
        // The effect is only deactivated and the reference dropped; the setter also calls this to
        // clear the old effect.
        if (effect != null)
        {
            effect.SetActive(false);
            effect = null;
        }
    }
}
