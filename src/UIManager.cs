/*
 * Builds each panel once by instantiating the prefab at "UI/" plus its name, parents it under the
 * manager, activates it and caches it by name.
 */
using System.Collections.Generic;
using UnityEngine;

// 界面管理: each panel is made once from its prefab UI/name and kept
public class UIManager : Singleton<UIManager>
{
    private Dictionary<string, BasePanelUI> panels = new Dictionary<string, BasePanelUI>();

    public T GetPanel<T>(string panelName) where T : BasePanelUI
    {
        // Unity's == null also matches a destroyed panel, so that panel is built again.
        if (!panels.ContainsKey(panelName) || panels[panelName] == null)
        {
            GameObject go = Instantiate(Resources.Load("UI/" + panelName) as GameObject);
            go.transform.parent = transform;
            go.SetActive(true);
            panels[panelName] = go.GetComponent<T>();
        }
        return panels[panelName] as T;
    }
}
