/*
 * Keeps one tab page visible at a time: Awake wires each tab's button to show that tab and hide
 * the others, then opens StartTabIndex.
 */
using UnityEngine;
using UnityEngine.UI;
public class TabsController : MonoBehaviour
{
    [SerializeField] Tab[] tabs;
    [SerializeField] int StartTabIndex;
    private void Awake()
    {
        foreach (var tab in tabs)
        {
            tab.openButton.onClick.AddListener(
                delegate
                {
                    // foreach gives each closure its own tab variable, so each button opens its
                    // own tab.
                    OnTabButtonClicked(tab);
                });
        }
        ShowTab(StartTabIndex);
    }

    void OnTabButtonClicked(Tab tabSender)
    {
        foreach (var tab in tabs)
        {
            if(tabSender == tab)
            {
                tab.Show();
            }
            else
            {
                tab.Hide();
            }
        }
    }
    public void ShowTab(int index)
    {
        for (int i = 0;i < tabs.Length;i++)
        {
            // An index outside the array hides every tab.
            if (i == index)
            {
                tabs[i].Show();
            }
            else
            {
                tabs[i].Hide();
            }
        }
    }
}
