using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every panel: one static Instance, and the panel's visuals under UIGameObject, hidden
/// until Show.
/// </summary>
public class PanelBase<T> : MonoBehaviour where T : PanelBase<T>
{
    public static T Instance;

    public GameObject UIGameObject;

    public virtual void Awake()
    {
        Instance = (T)this;
        UIGameObject.SetActive(false);
    }

    public virtual void Show()
    {
        UIGameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        UIGameObject.SetActive(false);
    }

    protected void RegisterBtn(Button btn, UnityEngine.Events.UnityAction action)
    {
        btn.onClick.AddListener(action);
    }

    protected void RegisterBtn<A>(Button btn, Action<A> action, A arg)
    {
        btn.onClick.AddListener(() => action(arg));
    }
}
