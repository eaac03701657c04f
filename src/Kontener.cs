/*
 * Pre-creates IleElementow copies of a prefab as children and hands them out in a ring. The next
 * item is returned without checking whether it is still in use.
 */
using UnityEngine;

public class Kontener : MonoBehaviour {

	public GameObject PrefabZawartosci;
	public int IleElementow;
	private GameObject[] itemsy;
	private int current_item;
	// Use this for initialization
	void Start () {
		itemsy = new GameObject[IleElementow];
		for(int i=0; i != IleElementow; i++)
		{
			itemsy[i] = (GameObject)Instantiate(PrefabZawartosci);
			itemsy[i].transform.parent = gameObject.transform;
		}
	}
	
	/// <summary>
	/// Increments before indexing, so the first call returns index 1 and index 0 comes last.
	/// IleElementow must be at least 1, or the modulo has nothing to divide by.
	/// </summary>
	public GameObject GetItem()
	{
		current_item++;
		current_item = current_item % itemsy.Length;
		return itemsy[current_item];
	}
}
