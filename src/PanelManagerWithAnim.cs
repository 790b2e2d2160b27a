/*
 * An empty MonoBehaviour: it declares no fields or methods, so it adds nothing to its object.
 */
using UnityEngine;

public class PanelManagerWithAnim : MonoBehaviour
{
}
