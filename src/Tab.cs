/*
 * One tab page: Show and Hide toggle its Content object, and IsShow reports whether that content
 * is active in the hierarchy, so a tab under an inactive parent also reads as hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class Tab : MonoBehaviour
{
    public int TabIndex;
    [SerializeField] GameObject Content;
    public Button openButton;
    public bool IsShow
    {
        get { return Content.gameObject.activeInHierarchy; }
        private set { }
    }

    public void Show()
    {
        SetDisplay(true);
    }

    public void Hide()
    {
        SetDisplay(false);
    }

    void SetDisplay(bool isShow)
    {
        Content.SetActive(isShow);
    }
}
