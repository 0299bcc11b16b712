/*
 * After the attached camera renders, draws every lane in GameSystem.Lanes, unless PostRender is
 * switched off.
 */
using UnityEngine;

public class PostRenderer : MonoBehaviour
{
    public bool PostRender = true;

    /// <summary>
    /// Raises the post render event.
    /// </summary>
    public void OnPostRender()
    {
        if (this.PostRender == true)
        {
            for (int i = 0; i < GameSystem.Lanes.Count; ++i)
            {
                GameSystem.Lanes[i].Draw();
            }
        }
    }
}
