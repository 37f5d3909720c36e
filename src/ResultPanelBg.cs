/*
 * Component with no members of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ResultPanelBg : MonoBehaviour {
}
