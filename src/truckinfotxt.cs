/*
 * Holds an info panel's labels, which TruckInfoPop fills in order with truck stat lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class truckinfotxt : MonoBehaviour
{
    public List<UILabel> infotxt = new List<UILabel>();
}
