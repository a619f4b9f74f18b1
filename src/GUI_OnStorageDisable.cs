/*
 * An empty MonoBehaviour that adds no fields or behavior to its object.
 */
using UnityEngine;
using System;

[Serializable]
public class GUI_OnStorageDisable : MonoBehaviour {}
