/*
 * Registers section prefabs as assets under Assets/Prefabs and calls LevelBuilder's private
 * inspector methods by reflection. It then checks which sections the builder uses and where their
 * instances land. Build chains instances tagged LevelSection so that each start point sits on the
 * previous end point, beginning at the builder's position, and removes older LevelSection objects.
 * Only the LevelSection prefabs in the picked Sections folder are used, so Plain and Other/C never
 * appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J27: the level builder's buttons over the LevelSection prefabs under 'Assets/Prefabs/Sections'.
/// </summary>
public class LevelBuilderTests
{
    [Fact]
    public void PickFromPathThenBuildChainsTheSectionsEndToEndReplacingOldOnes()
    {
        LevelBuilder builder = Builder();
        var old = new GameObject("Old") { tag = "LevelSection" };

        Press(builder, "PickFromPath");
        builder.Build();

        Assert.Equal(new[] { "A", "B" }, builder.UsedLevelSectionsPrefabs.Select(s => s.name));
        // A destroyed Unity object compares equal to null, so this confirms the old section was
        // removed.
        Assert.True(old == null);
        Vector3 join = builder.transform.position;
        foreach (LevelSection section in GameObject.FindGameObjectsWithTag("LevelSection").Select(g => g.GetComponent<LevelSection>()))
        {
            Assert.Equal(join, Point(section, "startPoint"));
            join = Point(section, "endpoint");
        }
        // From the builder's (3, 2), A moves the join by (3, 1) to (6, 3), and B then moves it by
        // (4, 1) to (10, 4).
        Assert.Equal(new Vector3(10, 4, 0), join);
    }

    [Fact]
    public void RandomizePicksRandomAmountSectionsFromThePath()
    {
        LevelBuilder builder = Builder();
        Host.SetField(builder, "randomAmount", 20);
        // Seeding Unity's Random makes the twenty picks repeat the same way on every run, and with
        // this seed both A and B appear.
        Random.InitState(7);

        Press(builder, "Randomize");

        Assert.Equal(20, builder.UsedLevelSectionsPrefabs.Length);
        Assert.Equal(new[] { "A", "B" }, builder.UsedLevelSectionsPrefabs.Select(s => s.name).Distinct().OrderBy(n => n));
    }

    /// <summary>
    /// Sections A (start (-1, 0), end (2, 1)) and B (start (0, 0), end (4, 1)) under Sections, a plain
    /// prefab beside them and a section elsewhere; a builder at (3, 2) picking from Sections.
    /// </summary>
    private static LevelBuilder Builder()
    {
        TestGame.Fresh();
        foreach (var (path, start, end) in new[] { ("Sections/A", -1, 2), ("Sections/B", 0, 4), ("Other/C", 0, 1) })
        {
            // Each prefab is named after the last part of its path. Its LevelSection gets a
            // StartPoint child at (start, 0) and an EndPoint child at (end, 1).
            GameObject prefab = Host.Prefab(path.Split('/')[1]);
            Prefabs.Add<LevelSection>(prefab, "startPoint", Prefabs.Child(prefab, "StartPoint", new Vector3(start, 0, 0)).transform,
                "endpoint", Prefabs.Child(prefab, "EndPoint", new Vector3(end, 1, 0)).transform);
            Host.Asset("Assets/Prefabs/" + path + ".prefab", prefab);
        }
        Host.Asset("Assets/Prefabs/Sections/Plain.prefab", Host.Prefab("Plain"));
        var builder = new GameObject("Builder").AddComponent<LevelBuilder>();
        builder.transform.position = new Vector3(3, 2, 0);
        Host.SetField(builder, "pickFromPath", "Sections");
        return builder;
    }

    /// <summary>
    /// Presses an inspector button: calls the private method it names.
    /// </summary>
    private static void Press(LevelBuilder builder, string method)
    {
        // The named methods are private instance methods, so both NonPublic and Instance are
        // needed to find them.
        typeof(LevelBuilder).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(builder, null);
    }

    private static Vector3 Point(LevelSection section, string field) => ((Transform)TestGame.Field(section, field)).position;
}
