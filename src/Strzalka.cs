using UnityEngine;

/// <summary>
/// Aiming indicator: follows the drag from where the pointer went down on the game plane (z = 0)
/// to where it is now, and keeps its direction and length for the shot.
/// </summary>
public class Strzalka : MonoBehaviour
{
	[HideInInspector]
	public float arrow_len;
	[HideInInspector]
	public Vector3 arrow_dir;
	Vector3 start_pos;
	
	void Start ()
	{
		renderer.enabled=false;
	}
	
	Vector3 PointerOnPlane()
	{
		Vector3 p=Input.mousePosition;
		p.z=-Camera.main.transform.position.z;
		return Camera.main.ScreenToWorldPoint(p);
	}
	
	public void UpdateStartPos()
	{
		start_pos=PointerOnPlane();
	}
	
	public void UpdateEndPos()
	{
		Vector3 drag=PointerOnPlane()-start_pos;
		arrow_len=drag.magnitude;
		arrow_dir=drag.normalized;
		
		transform.position=start_pos+drag*0.5f;
		transform.rotation=Quaternion.AngleAxis(Mathf.Atan2(drag.y, drag.x)*Mathf.Rad2Deg, Vector3.forward);
		transform.localScale=new Vector3(arrow_len, 1f, 1f);
		renderer.enabled=true;
	}
	
	public void Release()
	{
		renderer.enabled=false;
	}
}
