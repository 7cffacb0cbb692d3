/*
 * Gathers the shared tuning constants, preference keys, shader property names and terrain colours,
 * along with two static helpers. One helper attaches a non-looping AudioSource that does not play
 * on awake to a GameObject; the other shuffles an int array in place. Nothing in this class keeps
 * state between calls.
 */
using UnityEngine;

public class Globals {
    
    
    public const float CAMERA_DISTANCE = 150;
    public const float REBOUND_TIME = 0.2f;
    public const float SKYBOX_ATM_THICKNESS_MAX = 1.7f;
    public const float SKYBOX_ATM_THICKNESS_MIN = 0.3f;
    public const float SKYBOX_EXPOSURE_MAX = 1.5f;
    public const float SKYBOX_EXPOSURE_MIN = 0.5f;
    public const float TILE_FLIP_ANGLE = 180;
    public const float TILE_FLIP_SPEED = 360;
    public const float TILE_SIZE = 20f;
    public const float TILE_SPACE = 4f;

    public const float DRAG_CLAMP_MARGIN = 20;
    public const float DRAG_SPEED = 8;

    public const int AD_FREQUENCY = 4;
    public const int START_LEVEL = 1;
    public const int TILE_RGB_INCREASE = 50;

    public const string AD_REWARD_VIDEO = "rewardedVideo";
    public const string ANIM_CORRECT = "Correct";
    /// <summary>
    /// Preference keys; each of the three game types stores its top score under a separate key.
    /// </summary>
    public const string PREF_GAME_TYPE = "GAME_TYPE";
    public const string PREF_SOUND = "SOUND";
    public const string PREF_TOP_SCORE = "TOP_SCORE";
    public const string PREF_TOP_SCORE_THREES = "TOP_SCORE_THREES";
    public const string PREF_TOP_SCORE_FOURS = "TOP_SCORE_FOURS";
    public const string TEXTURE_MAIN = "_MainTex";
    public const string TILE_COLOR = "_Color";

    /// <summary>
    /// Readonly fixes only the array reference, so any caller can still overwrite these four
    /// durations.
    /// </summary>
    public readonly static float[] LevelTransitionTimes = {
        0, 0.75f, 1.25f, 2f
    };
	
    public readonly static Color32
        COLOR_FLOWER = new Color32(205, 105, 155, 255),
        COLOR_FOREST = new Color32(85, 165, 50, 255),
        COLOR_MOUNTAIN = new Color32(160, 170, 180, 255),
        COLOR_NIGHT = new Color32(55, 60, 60, 255),
        COLOR_NONE = new Color32(50, 50, 50, 255),
        COLOR_OCEAN = new Color32(60, 130, 205, 255),
        COLOR_PLAIN = new Color32(165, 140, 95, 255),
        COLOR_SNOW = new Color32(205, 205, 205, 255);

    /// <summary>
    /// Each call adds another component, so calling this twice on one GameObject leaves two
    /// sources; the caller should keep the returned one to play the clip.
    /// </summary>
    public static AudioSource CreateAudioSource(GameObject gameObject, AudioClip clip) {
        AudioSource audioSource = gameObject.AddComponent<AudioSource> ();
        audioSource.clip = clip;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
        return audioSource;
    }
	
    /// <summary>
    /// Performs a Fisher–Yates shuffle in place. Random.Range with int arguments excludes its upper
    /// bound, so swapIndex falls in [i, count-1]. For a length of 3, i=0 picks 0..2, i=1 picks 1..2
    /// and i=2 can only swap with itself. A null or empty array throws instead of returning.
    /// </summary>
    public static void ShuffleIntArray(int[] arr) {
        if(arr == null || arr.Length == 0) {
            throw new UnityException("arr must contain at least one integer");
        }

        int count = arr.Length;
        for (int i = 0; i < count; ++i) {
            int swapIndex = Random.Range(i, count);
            int temp = arr[swapIndex];
            arr[swapIndex] = arr[i];
            arr[i] = temp;
        }
    }
    
    public enum SCREEN { END_GAME, GAME, SETTINGS };
}
