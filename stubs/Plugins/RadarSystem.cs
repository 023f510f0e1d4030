// Stand-in for the plane level's radar HUD, a renderer: a plain behaviour that draws nothing; only its enabled
// state is kept.
using UnityEngine;

public class RadarSystem : MonoBehaviour
{
}
