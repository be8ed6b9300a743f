/*
 * Assigns spline paths and random colours to its child vehicles. Awake runs first and puts two
 * children on each path under waypointsParent: child i starts at waypoint startingPointAsd and
 * child i + threshHH at startingPointAsd2. Start then makes arraySize coloured copies of
 * matToSearch and gives each child one of them.
 */
using UnityEngine;

public class randomColorsAndAssign : MonoBehaviour {

	private Material[] colorMats;
	public int arraySize;
	public Color[] arrayColors;
	public Material matToSearch;
	public string[] rNames;
	public int[] rMatIndex;
	public GameObject waypointsParent;
	public int startingPointAsd = 0;
	public int startingPointAsd2 = 10;
	public int threshHH = 6;

	// Use this for initialization
	void Start()
	{
		colorMats = new Material[arraySize];
		for (int i = 0; i < colorMats.Length; i++)
		{
			// Copies leave matToSearch itself unchanged; arrayColors needs at least arraySize
			// entries.
			colorMats[i] = new Material(matToSearch);
			colorMats[i].color = arrayColors[i];
		}

		for (int i = 0; i < transform.childCount; i++)
		{

			// Chosen once per child, so all named parts of one vehicle share a colour.
			int randomMat = Random.Range(0, colorMats.Length);
			for (int j = 0; j < rNames.Length; j++)
			{

				MeshRenderer com = transform
					.GetChild(i)
					.GetChild(0)
					.Find(rNames[j])
					.GetComponent<MeshRenderer>();
				Material[] temp_mats = com.materials;
				// rNames and rMatIndex are parallel arrays: part rNames[j] gets the colour in
				// material slot rMatIndex[j].
				temp_mats[rMatIndex[j]] = colorMats[randomMat];
				com.materials = temp_mats;
			}
		}

	}

	void Update1()
	{

	}

	void Awake()
    {

		for (int i = 0; i < waypointsParent.transform.childCount; i++)
        {
			transform.GetChild(i).GetComponent<SWS.splineMove>()
				.SetPath(waypointsParent.transform.GetChild(i).GetComponent<SWS.PathManager>());
			transform.GetChild(i).GetComponent<SWS.splineMove>().startPoint = startingPointAsd;

		}

		for (int i = 0; i < waypointsParent.transform.childCount; i++)
		{
			// With threshHH 6 and 6 paths, children 0 to 5 and 6 to 11 pair up on the same paths.
			transform.GetChild(i + threshHH).GetComponent<SWS.splineMove>()
				.SetPath(waypointsParent.transform.GetChild(i).GetComponent<SWS.PathManager>());
			transform.GetChild(i + threshHH).GetComponent<SWS.splineMove>().startPoint = startingPointAsd2;

		}


	}

}
