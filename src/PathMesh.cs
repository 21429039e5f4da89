/*
 * Unity component on a path segment that holds its category, its path type and groups of zipline
 * obstacles and plants. Enabling the segment hides every zipline obstacle and shows every plant,
 * and disabling it hides the obstacles again.
 */
using UnityEngine;

public class PathMesh : MonoBehaviour
{
    public EPathCategory Category;
    public PathType m_type;
    public GameObject[] ZiplineObstacleCenter = null;
    public GameObject[] ZiplineObstacleLeft = null;
    public GameObject[] ZiplineObstacleRight = null;
    public GameObject[] m_plants = null;

    void OnDisable()
    {
        foreach (GameObject left in ZiplineObstacleLeft) {
            left.SetActive(false);
        }
        foreach (GameObject center in ZiplineObstacleCenter) {
            center.SetActive(false);
        }

        foreach (GameObject right in ZiplineObstacleRight) {
            right.SetActive(false);
        }
    }

    void OnEnable()
    {
        foreach (GameObject left in ZiplineObstacleLeft) {
            left.SetActive(false);
        }
        foreach (GameObject center in ZiplineObstacleCenter) {
            center.SetActive(false);
        }

        foreach (GameObject right in ZiplineObstacleRight) {
            right.SetActive(false);
        }

        // on/off plant for grinding bottleneck
        foreach (GameObject plant in m_plants) {
            plant.SetActive(true);
        }
    }
}
