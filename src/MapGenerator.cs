/*
 * Builds walls from an image. For each pixel that is exactly black, it clones a cube at x and z
 * equal to the pixel's column and row, and parents the clone under this object.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public Texture2D mapImage;
    private Color blackPixel = Color.black;
    private Color whitePixel = Color.white;
    public GameObject cube;

    void Start()
    {
        // The template cube stays in the scene at the origin alongside its clones.
        cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.position = Vector3.zero;
        

        for(int i = 0; i < mapImage.width; i++)
        {
            for(int j = 0; j < mapImage.height; j++)
            {
                if(mapImage.GetPixel(i, j).Equals(blackPixel))
                {
                    DrawFromPixel(i, j);
                }
            }
        }
    }

    private void DrawFromPixel(int x, int y)
    {
        Instantiate(cube, new Vector3(x, 0, y), Quaternion.identity).transform.SetParent(transform);
    }
}
