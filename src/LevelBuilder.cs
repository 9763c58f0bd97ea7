/*
 * Editor tooling that fills a list of LevelSection prefabs from a folder below Assets/Prefabs/,
 * either all of them or a random pick. Build then instantiates the list as children, each placed
 * where the previous one ends. These methods run from inspector buttons. Build first deletes
 * everything tagged LevelSection, so repeated builds replace the old layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;
using NaughtyAttributes;

public class LevelBuilder : MonoBehaviour
{
    public LevelSection[] UsedLevelSectionsPrefabs;

    [Header("Define a string in 'Assets/Prefabs/' from which to autopick")]
    [SerializeField]
    private string pickFromPath;
    [SerializeField] int randomAmount;

    [Button]
    private void PickFromPath() {
        UsedLevelSectionsPrefabs = FindSections();
    }

    [Button]
    private void Randomize() {
        LevelSection[] sections = FindSections();
        // Picks randomAmount sections with replacement, so the same prefab can appear several
        // times.
        UsedLevelSectionsPrefabs = new LevelSection[randomAmount];
        for (int i = 0; i < randomAmount; i++) {
            UsedLevelSectionsPrefabs[i] = sections[Random.Range(0, sections.Length)];
        }
    }

    private LevelSection[] FindSections() {
        List<LevelSection> sections = new List<LevelSection>();
        // Prefabs without a LevelSection component are skipped.
        foreach (string guid in AssetDatabase.FindAssets("t:Prefab", new[] { "Assets/Prefabs/" + pickFromPath })) {
            LevelSection section = AssetDatabase.LoadAssetAtPath<GameObject>(AssetDatabase.GUIDToAssetPath(guid)).GetComponent<LevelSection>();
            if (section != null) {
                sections.Add(section);
            }
        }
        return sections.ToArray();
    }

    [Button]
    public void Build() {
        RemoveOld();

        Vector3 oldEndPos = transform.position;
        for (int i = 0; i < UsedLevelSectionsPrefabs.Length; i++) {
            GameObject newSectionObj = GameObject.Instantiate(UsedLevelSectionsPrefabs[i].gameObject, transform);
            LevelSection newSection = newSectionObj.GetComponent<LevelSection>();

            // Puts the copy's start marker on the previous end, since position = oldEnd + (pivot -
            // start). With the start 1 unit left of the pivot and oldEnd at (10,0,0), the pivot
            // lands at (11,0,0). The offsets are relative, so reading them before the move gives
            // the same values.
            newSection.transform.position = oldEndPos + newSection.GetDisplacementFromStart();
            oldEndPos = newSection.transform.position + newSection.GetDisplacementToEnd();
            // This tag is what RemoveOld finds on the next Build.
            newSectionObj.tag = "LevelSection";
        }
    }

    private void RemoveOld() {
        // Searches the whole scene, not only this builder's children.
        GameObject[] oldSections = GameObject.FindGameObjectsWithTag("LevelSection");
        foreach(GameObject g in oldSections) {
            DestroyImmediate(g);
        }
    }
}
