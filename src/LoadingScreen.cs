using System.Collections;
using UnityEngine;

/// <summary>
/// Waits for the map, then places the player and opens the game screen.
/// </summary>
public class LoadingScreen : UIScreen
{
    protected override void ShowScreen()
    {
        base.ShowScreen();
        StartCoroutine(WaitForMap());
    }

    private IEnumerator WaitForMap()
    {
        // The map starts building right after this screen opens.
        yield return null;
        yield return new WaitUntil(() => !MapGenerator.Instance.IsCreating);
        GameManager.Instance.LastProcess4Start();
        UIScreenController.Instance.OpenGameScreen();
    }
}
