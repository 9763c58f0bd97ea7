/*
 * Maps enum values to prefabs set in the inspector and spawns copies with the game instance's
 * InstantiateWithDI. The map is built in Awake, so Spawn and SpawnAt work only after Awake has
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilityFactory : MonoBehaviour, IUtilityFactory, IInjectableObject {
    private IGameInstance gameInstance;
    [Inject]
    public IGameInstance InjectGameInstance { set { gameInstance = value; } }

    [System.Serializable]
    public class DefinitionPair {
        public SpawnableObjects Type;
        public GameObject Prefab;
    }

    [SerializeField] private DefinitionPair[] definitions;

    private Dictionary<SpawnableObjects, GameObject> spawnables;

    private void Awake() {
        spawnables = new Dictionary<SpawnableObjects, GameObject>();

        foreach (DefinitionPair definition in definitions) {
            // For duplicate types the first prefab is kept; later entries are warned about and
            // skipped.
            if (spawnables.ContainsKey(definition.Type)) {
                Debug.LogWarning("UtilityFactory already contains a definition for " + definition.Type);
                continue;
            }

            // A null prefab is warned about but still stored.
            if (definition.Prefab == null) {
                Debug.LogWarning("UtilityFactory definition object is null for " + definition.Type);
            }
            spawnables.Add(definition.Type, definition.Prefab);
        }
    }

    public GameObject Spawn(SpawnableObjects type) {
        // None yields null without an error, and an unknown type logs an error and yields null.
        if (type == SpawnableObjects.None) return null;

        if (spawnables.ContainsKey(type)) {
            return gameInstance.InstantiateWithDI(spawnables[type]);
        } else {
            Debug.LogError("UtilityFactory has no definition for " + type);
            return null;
        }
    }

    public GameObject SpawnAt(SpawnableObjects type, Vector3 position) {
        // The position is set after instantiation, so code that runs during instantiation, such as
        // Awake, sees the prefab's own position.
        GameObject spawned  = Spawn(type);

        if (spawned != null) {
            spawned.transform.position = position;
        }

        return spawned;
    }
}
