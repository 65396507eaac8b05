/*
 * Small transform helpers: a search for a descendant by name, position setters and creation of a
 * root object.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class SystemFunctions
    {
        // depth first over all the descendants, inactive ones too; null when none has the name
        static public Transform GetTransformInChildsByName(Transform root, string name)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                Transform child = root.GetChild(i);
                // Each child is checked before its own subtree, so a match deep under an earlier
                // child wins over a direct later child with the same name. The root itself is
                // never compared.
                if (child.name == name) return child;

                Transform found = GetTransformInChildsByName(child, name);
                if (found) return found;
            }

            return null;
        }
        //------------------------------------------------------------------
        static public void SetTransformLocalPosition(Transform t, Vector3 position) { t.localPosition = position; }
        //-
        static public void SetTransformPosition(Transform t, Vector3 position) { t.position = position; }
        //------------------------------------------------------------------
        static public GameObject GenerateNewRootGameObject(string name) { return new GameObject(name); }
    }
}
