using System;
using UnityEngine;
using BraveLin;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Menu with the two mode buttons: Arcade opens the endless game, Adventure the map select.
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
    }

    private void OnArcadeButtonClicked()
    {
        VScenesManager.LoadScene( VScenesManager.EndlessGame );
    }

    private void OnAdventrueButtonClicked()
    {
        VScenesManager.LoadScene( VScenesManager.AdventureGame );
    }
}
