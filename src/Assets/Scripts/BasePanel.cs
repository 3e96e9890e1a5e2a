/*
 * A base class for every panel, which declares no members of its own.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour {

}
