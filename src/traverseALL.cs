/*
 * Runs one bulk operation over the MeshRenderers or Colliders below this object, picked by
 * whatDoYouWantToDo. In def mode, Awake turns all child colliders into triggers and strips their
 * joints and rigidbodies. The other modes run once in Start to add mesh colliders, delete
 * colliders, delete only mesh colliders, or print hierarchy and vertex statistics. Counts of
 * affected objects go to the console through print.
 */
using UnityEngine;

public class traverseALL : MonoBehaviour
{
    public enum types_ { def,setColliders,testTraverser,deleteColliders,deleteColliders_meshCols}
    public types_ whatDoYouWantToDo;

    // Use this for initialization
    private void Awake()
    {
        if (whatDoYouWantToDo == types_.def)
        {
            Collider[] colliders = gameObject.transform.GetComponentsInChildren<Collider>();
            for (int l = 0; l < colliders.Length; l++)
            {
                // Trigger colliders report overlaps without blocking movement.
                colliders[l].isTrigger = true;


                //delete joints + rgb
                if (colliders[l].gameObject.GetComponent<Joint>())
                {
                    // The joint is removed at once, before its Rigidbody, because a joint depends
                    // on one.
                    DestroyImmediate(colliders[l].gameObject.GetComponent<Joint>());
                }
                if (colliders[l].gameObject.GetComponent<Rigidbody>())
                {
                    // Destroy is deferred to the end of the frame, so the Rigidbody still exists
                    // for the rest of this loop.
                    Destroy(colliders[l].gameObject.GetComponent<Rigidbody>());
                }
            }
        }
       

    }

    private void Start()
    {
        if (whatDoYouWantToDo == types_.testTraverser)
        {
            funcTraverse(transform);
        }
        if (whatDoYouWantToDo == types_.setColliders)
        {
            // Counts every renderer that lacked a collider, whether or not one was added.
            int countOb = 0;
            MeshRenderer[] all = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < all.Length; i++)
            {
                if (!all[i].gameObject.GetComponent<Collider>())
                {
                    countOb++;
                    try
                    {
                        // A renderer with no MeshFilter throws here, and the catch moves it under
                        // a child named ziddi, or to the scene root if no such child exists.
                        if(all[i].GetComponent<MeshFilter>().sharedMesh == null)
                        {
                            print(all[i]);
                        }
                        else
                        {
                            all[i].gameObject.AddComponent<MeshCollider>();
                        }
                    }
                    catch
                    {
                        all[i].transform.parent = gameObject.transform.Find("ziddi");
                        
                    }
                }
            }

            print(countOb);
        }

        if (whatDoYouWantToDo == types_.deleteColliders)
        {
            int countOb = 0;
            MeshRenderer[] all = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < all.Length; i++)
            {
                // GetComponent returns one collider, so an object with several loses only one per
                // run.
                if (all[i].gameObject.GetComponent<Collider>())
                {
                    countOb++;
                    try
                    {

                        Destroy(all[i].gameObject.GetComponent<Collider>());
                    }
                    catch
                    {

                    }
                }
            }

            print(countOb);
        }

        if (whatDoYouWantToDo == types_.deleteColliders_meshCols)
        {
            deleteMeshColliders();
        }
    }

    /// <summary>
    /// Prints the number of direct children of tr, then the renderer and transform counts below
    /// this object.
    /// </summary>
    void funcTraverse(Transform tr)
    {
        int lenk = 0;
        foreach(Transform r in tr)
        {
            lenk++;
        }

        print(lenk);

        MeshRenderer[] vsetko = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
        print(vsetko.Length);

        // Both lists search from this object rather than from tr, and this list includes this
        // object's own Transform.
        Transform[] vsetkoT = gameObject.transform.GetComponentsInChildren<Transform>();
        print(vsetkoT.Length);

        //skuska stromu a trojuholnikov
        int xx = 0;
        // Renames each renderer whose vertex count beats all earlier ones; for counts 100, 50 and
        // 300, the first becomes heavy100 and the third heavy300, while the second keeps its name.
        for(int i=0; i<vsetko.Length; i++)
        {
            int velkostMesh = vsetko[i].GetComponent<MeshFilter>().mesh.vertexCount;

            if (velkostMesh > xx)
            {
                xx = velkostMesh;
                print("  xx: " + vsetko[i] + "   " + velkostMesh);
                vsetko[i].name = "heavy" + velkostMesh;

            }
        }



    }

    void deleteMeshColliders()
    {
        int countOb = 0;
        MeshRenderer[] all = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < all.Length; i++)
        {
            // Only MeshCollider components are removed; other collider types stay.
            if (all[i].gameObject.GetComponent<MeshCollider>())
            {
                countOb++;
                try
                {

                    Destroy(all[i].gameObject.GetComponent<MeshCollider>());
                }
                catch
                {
                    all[i].transform.parent = gameObject.transform.Find("ziddi");
                }
            }
        }

        print(countOb);
    }

 

}
