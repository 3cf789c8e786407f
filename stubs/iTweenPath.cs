// Stand-in for iTween's iTweenPath (an outside Unity asset): a named path of nodes placed in the scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName)
    {
        foreach (GameObject g in Engine.SceneObjects)
        {
            iTweenPath p = g.GetComponent<iTweenPath>();
            if (p != null && p.pathName == requestedName) return p.nodes.ToArray();
        }
        Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
        return null;
    }
}
