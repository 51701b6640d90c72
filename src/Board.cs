/*
 * An empty MonoBehaviour with no fields, methods or per-frame work.
 */
using UnityEngine;

public class Board : MonoBehaviour
{
}
