// Stand-in for the lightning asset's LightningBoltScript (DigitalRuby.LightningBolt), a renderer:
// it keeps the ends it is given and logs each bolt instead of drawing it.
using UnityEngine;

namespace DigitalRuby.LightningBolt
{
	public class LightningBoltScript : MonoBehaviour
	{
		public GameObject StartObject;
		public Vector3 StartPosition;
		public GameObject EndObject;
		public Vector3 EndPosition;

		public void Trigger()
		{
			Debug.Log("Lightning bolt: " + StartObject.name + " -> " + EndObject.name);
		}
	}
}
