/*
 * An empty MonoBehaviour with no fields, methods or Unity messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPanelUI : MonoBehaviour
{
}
