using System;

using UnityEngine;

public class OpeningMovieController : MonoBehaviour
{
    private const string MOVIE_FILE = "opening.mp4";
    private const string PLAYED_KEY = "OpeningMoviePlayed";

    public bool IsOpeningMoviePlayed()
    {
        return PlayerPrefs.GetInt(PLAYED_KEY, 0) == 1;
    }

    public void PlayMovie(Action callback)
    {
        // the game pauses while the movie plays; a tap skips it
        Handheld.PlayFullScreenMovie(MOVIE_FILE, Color.black, FullScreenMovieControlMode.CancelOnInput);

        PlayerPrefs.SetInt(PLAYED_KEY, 1);

        if (callback != null)
        {
            callback();
        }
    }
}
