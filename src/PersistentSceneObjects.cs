/*
 * Makes sure each configured prefab has an instance that survives scene loads, then parents it
 * under this scene's chosen object. During Awake, objects tagged PersistentSceneObject are
 * searched for one whose name contains the prefab name; if none is found, the prefab is
 * instantiated and marked DontDestroyOnLoad. The instance is recorded on its entry and reparented
 * with its local scale and position kept. Its UI rects are told about the parent change, and every
 * child takes the parent's layer. The lookup methods read these recorded instances.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PersistentSceneObject
{
    /// <summary>
    /// Set during Awake; null before then.
    /// </summary>
    private GameObject instance;
    public GameObject prefab;
    public GameObject parentObject;

    public void SetInstance(GameObject instance)
    {
        this.instance = instance;
    }

    public GameObject GetInstance()
    {
        return instance;
    }
}

public class PersistentSceneObjects : MonoBehaviour
{
    public List<PersistentSceneObject> persistentObjects;

    public void Awake()
    {
        InstantiatePersistentObjects();
    }

    private void InstantiatePersistentObjects()
    {
        foreach (PersistentSceneObject persistentSceneObject in persistentObjects)
        {
            string goName = persistentSceneObject.prefab.name;
            GameObject instance = null;
            // The tagged list is queried again for each entry, so instances created for earlier
            // entries are also seen if the prefab carries the tag.
            List<GameObject> persistentSceneObjects =
                new List<GameObject>(GameObject.FindGameObjectsWithTag("PersistentSceneObject"));
            foreach (GameObject persistentObject in persistentSceneObjects)
            {
                // Matching is by substring, so an instance named "Hud(Clone)" matches a prefab
                // named "Hud".
                if (persistentObject.name.Contains(goName))
                {
                    instance = persistentObject;
                    break;
                }
            }
            if (instance == null)
            {
                instance = Instantiate(persistentSceneObject.prefab) as GameObject;
                GameObject.DontDestroyOnLoad(instance);
            }
            persistentSceneObject.SetInstance(instance);
            // Local values are saved and restored because assigning a parent keeps the world
            // position, which would change the local scale and position.
            Vector3 localScale = instance.transform.localScale;
            Vector3 localPosition = instance.transform.localPosition;
            instance.transform.parent = persistentSceneObject.parentObject.transform;
            instance.transform.localScale = localScale;
            instance.transform.localPosition = localPosition;
            UIRect[] childrenRects = instance.GetComponentsInChildren<UIRect>();
            foreach (UIRect rect in childrenRects)
            {
                rect.ParentHasChanged();
            }

            Transform[] children = null;
            if (instance.transform.parent != null)
            {
                children = instance.GetComponentsInChildren<Transform>();
                foreach (Transform child in children)
                {
                    child.gameObject.layer = instance.transform.parent.gameObject.layer;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first recorded instance, in list order, that has a T on its root object; returns
    /// null if there is none.
    /// </summary>
    public T GetPersistentObjectComponent<T>() where T : Component
    {
        foreach (PersistentSceneObject persistentObject in persistentObjects)
        {
            GameObject instance = persistentObject.GetInstance();
            if (instance != null)
            {
                T component = instance.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by prefab reference, not by name; returns null for a prefab not in the list or
    /// before Awake.
    /// </summary>
    public GameObject GetPersistentObject(GameObject prefab)
    {
        foreach (PersistentSceneObject persistentObject in persistentObjects)
        {
            if (persistentObject.prefab == prefab)
            {
                return persistentObject.GetInstance();
            }
        }
        return null;
    }
}
