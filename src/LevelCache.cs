/*
 * Hands out level objects from a pool of pre-placed GameObjects and falls back to loading prefabs
 * from Resources. Lookups match a pooled object by exact name and skip any object already listed
 * in usedObjects. GetInstance and GetPreInstalledControls claim the match, while GetCopy clones it
 * and leaves it free. FlushCache then destroys every pooled object that was never claimed.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class LevelCache : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so it can only be used after this component has woken; the last
    /// LevelCache to wake replaces any earlier one.
    /// </summary>
    public static LevelCache instance;

    public GameObject[] cachedObjects;
    /// <summary>
    /// Pooled objects that have already been handed out. Membership is checked with IndexOf, a
    /// linear scan for each candidate.
    /// </summary>
    private readonly List<GameObject> usedObjects = new List<GameObject>();

    private void Awake() {
        instance = this;
    }

    public GameObject GetInstance(string shortName, string resourcePath) {
        return GetInstance(shortName, resourcePath, Vector3.zero, Quaternion.identity);
    }

    public void FlushCache() {
        var s = string.Empty;
        foreach (var cachedObject in usedObjects) {
            s += "\nUsed:" + cachedObject.gameObject.name;
        }

        Debug.Log("BEGIN FLUSH CACHE:" + s);

        foreach (var cachedObject in cachedObjects) {
            // Claimed objects survive the flush. Null slots, including destroyed objects that
            // Unity compares equal to null, are skipped.
            if (cachedObject != null && usedObjects.IndexOf(cachedObject) == -1) {
                Destroy(cachedObject);
            }
        }

        Debug.Log("END FLUSH CACHE");
    }

    public GameObject GetInstance(string shortName, string resourcePath, Vector3 position, Quaternion rotation) {
        Debug.Log(string.Format("Try get {0}, {1}", shortName, resourcePath));
        foreach (var cachedObject in cachedObjects) {
            if (cachedObject != null && usedObjects.IndexOf(cachedObject) == -1 && cachedObject.name.Equals(shortName)) {
                usedObjects.Add(cachedObject);
                cachedObject.transform.position = position;
                cachedObject.transform.rotation = rotation;
                return cachedObject;
            }
        }

        // When no free pooled object matches, the prefab is loaded. The new instance is not added
        // to usedObjects, and FlushCache never sees it because it only walks cachedObjects.
        var obj = Resources.Load(resourcePath);
        if (obj != null) {
            return (GameObject) Instantiate(obj, position, rotation);
        }

        return null;
    }

    public GameObject GetCopy(string shortName, string resourcePath) {
        return GetCopy(shortName, resourcePath, Vector3.zero, Quaternion.identity);
    }

    public GameObject GetCopy(string shortName, string resourcePath, Vector3 position, Quaternion rotation) {
        foreach (var cachedObject in cachedObjects) {
            if (cachedObject != null && cachedObject.name.Equals(shortName) && usedObjects.IndexOf(cachedObject) == -1) {
                // The pooled object itself is moved as well, but only the clone is returned. The
                // original stays unclaimed for later lookups.
                cachedObject.transform.position = position;
                cachedObject.transform.rotation = rotation;
                return (GameObject) Instantiate(cachedObject, position, rotation);
            }
        }

        var obj = Resources.Load(resourcePath);

        if (obj == null) {
            Debug.LogError("resourcePath:" + resourcePath + " Non trovato!");
        }

        return (GameObject) Instantiate(obj, position, rotation);
    }

    public GameObject GetPreInstalledControls(string shortName) {
        foreach (var cachedObject in cachedObjects) {
            if (cachedObject != null && cachedObject.name.Equals(shortName) && usedObjects.IndexOf(cachedObject) == -1) {
                usedObjects.Add(cachedObject);
                return cachedObject;
            }
        }

        return null;
    }
}
