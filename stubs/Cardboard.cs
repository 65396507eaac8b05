// Stand-in for Google Cardboard's head tracking and stereo rendering (a VR device): the fields the camera sets.
using UnityEngine;

public class CardboardHead : MonoBehaviour
{
    public Transform target = null;
}
//------------------------------------------------------
public class StereoController : MonoBehaviour
{
    public Transform centerOfInterest = null;
}
