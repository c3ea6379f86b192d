// A plain stand-in for the KGF minimap asset: it keeps the target it is given.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour {
	public GameObject target;

	public void SetTarget(GameObject target) { this.target = target; }
}
