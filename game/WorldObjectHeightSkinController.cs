/*
 * Gives a pooled world object the material that matches its height once the object comes within
 * distance on z.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldObjectHeightSkinController : MonoBehaviour
{
    private WorldObjectController wo;
    public MeshRenderer meshRender;
    public List<Material> materials;

    bool set;
    public float distance = 120;

    private void Awake()
    {
        wo = gameObject.GetComponent<WorldObjectController>();
    }

    private void OnEnable()
    {
        // Re-arms on every reuse from the pool.
        set = false;
    }

    private void Update()
    {
        if (!set)
        {
            if (transform.localPosition.z < distance)
            {
                set = true;
                
                // Materials are indexed by the VerticalPath value (down 0, neutral 1, up 2), so
                // the list needs three entries.
                meshRender.material = materials[(int)wo.verticalPath];
            }
        }
    }
}
