/*
 * Empty component with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BibiScript : MonoBehaviour
{
}
