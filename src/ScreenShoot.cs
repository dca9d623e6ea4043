/*
 * Renders objects through an orthographic camera and saves them as PNG icons. In Group mode, Start
 * waits 3 seconds, then shows each target alone, fits both cameras to its mesh's world x/y extent
 * and saves the render texture under the target's name. Pixels that are almost black become
 * transparent, so a black background turns clear in the icon.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class ScreenShoot : MonoBehaviour
{
    /// <summary>
    /// Only Group mode starts the batch in Start. Alone mode saves the file named by namePhoto
    /// through CaptureSingle.
    /// </summary>
    public State state;
    public enum State { Group, Alone }
    public float distance = 10.0f;
    public float height = 5.0f;
    public float damping = 1;

    public Vector2 size = new Vector2(5, 5);
    public float padding = 1.5f;

    public Transform[] targets;
    public string namePhoto;
    public Camera renderCamera;
    public Camera camera2;

    public RenderTexture renderTexture;

    [ContextMenu("Capture")]
    public void CaptureGroup()
    {
        StartCoroutine(Start());
    }

    /// <summary>
    /// Unity runs this as a coroutine at startup; the Capture menu item runs it again.
    /// </summary>
    public IEnumerator Start()
    {
        if (state == State.Group)
        {
            yield return new WaitForSeconds(3);

            for (int j = 0; j < targets.Length; j++)
            {
                for (int i = 0; i < targets.Length; i++)
                {
                    // Hides every target, so SetCamera then shows only the current one.
                    targets[i].gameObject.SetActive(false);
                }
                SetCamera(targets[j]);
                // The pause gives the cameras frames to draw the new framing before the pixels are
                // read.
                yield return new WaitForSeconds(0.2f);
                Capture(targets[j]);
                yield return new WaitForSeconds(1);
            }

            print("Done");
        }
    }

    [ContextMenu("Capture Single By Name")]
    public void CaptureSingle()
    {
        Capture(namePhoto);
        print("Done");
    }

    private void LateUpdate()
    {

    }

    private void SetCamera(Transform target)
    {
        target.gameObject.SetActive(true);

        // Only objects with a MeshRenderer are refitted; any other is shown with the previous
        // framing.
        if (target.GetComponent<MeshRenderer>() != null)
        {
            var bounds = GetBounds(target.GetComponent<MeshFilter>());
            print(bounds);
            // Each tuple item holds min in x and max in y, so the centre is the midpoint on each
            // axis.
            var center = new Vector3((bounds.Item1.x + bounds.Item1.y) / 2, (bounds.Item2.x + bounds.Item2.y) / 2);
            var boundsSize = new Vector2(-bounds.Item1.x + bounds.Item1.y, -bounds.Item2.x + bounds.Item2.y);

            // Both cameras are placed height above and distance in front of the centre, on
            // negative z.
            camera2.transform.position = renderCamera.transform.position = center + new Vector3(0, height, -distance);

            print(boundsSize);
            // The larger side times padding becomes the orthographic half-height. For example, 2 ×
            // 3 with padding 1.5 gives 4.5.
            float largerDimension = Mathf.Max(boundsSize.x, boundsSize.y) * padding;

            camera2.orthographicSize = renderCamera.orthographicSize = largerDimension;
        }
    }

    public (Vector2, Vector2) GetBounds(MeshFilter meshFilter)
    {
        // x holds the running minimum and y the running maximum, starting at 100 and -100.
        Vector2 X = new Vector2(100, -100);
        Vector2 Y = new Vector2(100, -100);

        Vector3[] vertices = meshFilter.sharedMesh.vertices;

        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 worldVertex = meshFilter.transform.TransformPoint(vertices[i]);

            if (worldVertex.x < X.x) X.x = worldVertex.x;
            if (worldVertex.x > X.y) X.y = worldVertex.x;
            if (worldVertex.y < Y.x) Y.x = worldVertex.y;
            if (worldVertex.y > Y.y) Y.y = worldVertex.y;
        }

        return (X, Y);
    }

    public void Capture(Transform target)
    {
        Capture(target.name);
    }

    public void Capture(string target)
    {
        var texture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGBA32, false);
        // ReadPixels reads from the active RenderTexture, so it is set here and cleared after
        // Apply.
        RenderTexture.active = renderTexture;
        texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);

        Color[] pixels = texture.GetPixels();
        for (int i = 0; i < pixels.Length; i++)
        {
            // A pixel with every channel below 0.05 becomes fully transparent.
            if (pixels[i].r < 0.05f && pixels[i].g < 0.05f && pixels[i].b < 0.05f)
            {
                pixels[i] = new Color(0, 0, 0, 0);
            }
        }
        texture.SetPixels(pixels);

        texture.Apply();
        RenderTexture.active = null;
        // File.WriteAllBytes needs the ScreenShots/Icon folder under the project's data path to
        // exist.
        SaveTextureToFile(texture, Application.dataPath + "/ScreenShots/Icon/" + target + ".png");
        Destroy(texture);
    }

    private void SaveTextureToFile(Texture2D texture, string path)
    {
        byte[] textureBytes = texture.EncodeToPNG();
        // An existing file with the same name is replaced.
        if (File.Exists(path))
            File.Delete(path);
        File.WriteAllBytes(path, textureBytes);

        Debug.Log("Texture saved to: " + path);
    }
}
