// Stand-in for NGUI's UIToggledObjects: shows the objects of activate (and hides those of deactivate) while the toggle on its object is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        bool val = UIToggle.current.value;
        if (!enabled) return;
        foreach (GameObject go in activate) NGUITools.SetActive(go, val);
        foreach (GameObject go in deactivate) NGUITools.SetActive(go, !val);
    }
}
