using TMPro;
using UnityEngine;

/// <summary>
/// The leaderboard screen as the editor would save it: the submit and return-to-menu panels, the
/// rows' parent, the info text, and the row prefab (index, score and name texts, a name field).
/// </summary>
public static class LeaderboardPrefabs
{
    public static GameObject Leaderboard, Row;

    public static void Create()
    {
        Row = Host.Prefab("Row", null, typeof(RectTransform));
        Prefabs.Add<LeaderboardElement>(Row, "index", Prefabs.Text(Row, "Index", Vector3.zero),
            "score", Prefabs.Text(Row, "Score", new Vector3(100, 0)), "name", Prefabs.Text(Row, "Name", new Vector3(200, 0)),
            "nameInputField", Prefabs.Child(Row, "NameInput", new Vector3(200, 0), typeof(RectTransform), typeof(TMP_InputField)).GetComponent<TMP_InputField>(),
            "playerColor", Color.yellow);

        Leaderboard = Host.Prefab("Leaderboard", null, typeof(RectTransform));
        GameObject returnToMenu = Prefabs.Child(Leaderboard, "ReturnToMenu", new Vector3(960, 100), typeof(RectTransform));
        returnToMenu.SetActive(false);
        Prefabs.Add<LeaderboardSceneHandler>(Leaderboard, "submitParent", Prefabs.Child(Leaderboard, "Submit", new Vector3(960, 100), typeof(RectTransform)),
            "returnToMenuParent", returnToMenu, "leaderboardParent", Prefabs.Child(Leaderboard, "Rows", new Vector3(960, 600), typeof(RectTransform)).transform,
            "leaderboardElementPrefab", Row, "menuSceneName", "MainMenu", "infoText", Prefabs.Text(Leaderboard, "Info", new Vector3(960, 600)));
    }
}
