using System;
using UnityEngine;
using BraveLin;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Menu with two mode buttons whose click handlers have empty bodies.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
    [SerializeField]
    private Button adventrueButton;

    [SerializeField]
    private Button arcadeButton;

    private void Awake()
    {
        adventrueButton.onClick.AddListener( OnAdventrueButtonClicked );
        arcadeButton.onClick.AddListener( OnArcadeButtonClicked );
        // This runs every time the menu wakes and deletes all saved PlayerPrefs.
        PlayerPrefs.DeleteAll();
    }

    private void OnArcadeButtonClicked()
    {
  
    }

    private void OnAdventrueButtonClicked()
    {
 
    }
}
