/*
 * Holds the training button GameObjects in the order they are set in the Inspector, exposed
 * through a settable property; the list starts out empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainingButtonListView : MonoBehaviour
{
    [SerializeField]
    List<GameObject> trainingButtonList = new List<GameObject>();

    public List<GameObject> TrainingButtonList { get => trainingButtonList; set => trainingButtonList = value; }
}
