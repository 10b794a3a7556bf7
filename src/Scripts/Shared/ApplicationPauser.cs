using UnityEngine;

public static class ApplicationPauser
{
    /// <summary>
    /// Lets the game run on after a view of another party (an ad) covered it, with its sound if asked.
    /// </summary>
    public static void Unpause(bool unpauseAudio)
    {
        Time.timeScale = 1f;
        if(unpauseAudio)
        {
            AudioListener.pause = false;
        }
    }
}
