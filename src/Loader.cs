/*
 * Switches scenes through an intermediate Loading scene. Load stores a callback and opens Loading
 * synchronously. LoaderCallback must then be called from that scene, and it runs the callback
 * once. The callback creates a helper GameObject whose coroutine loads the target scene
 * asynchronously, and GetLoadingProgress reports that operation's progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Loader
{
    /// <summary>
    /// Empty component that only owns the coroutine, because a static class cannot start one.
    /// </summary>
    private class LoadingMonoBehaviour : MonoBehaviour { }

    public enum Scene
    {
        Login,
        ListGame,
        Lobby,
        GamePlayPHOM,
        GamePlayTLDL,
        Loading,
        NapTheDT,
        HistoryNaptheDT,
        ChangeCentGold,
        GamePlayRoulette,
        GamePlaySICBO,
        GamePlayBAUCUA,
        GamePlaySOCDIA,
        GamePlayJackpot,
        ChuyenCent,
        BangHoi,
        GamePlayTIENDOAN,
        GamePlayCAO,
        GamePlayBINH,
        GamePlayXITO,
        GamePlayPOKER,
        GamePlayCHAN,
    }

    private static Action onLoaderCallback;
    private static AsyncOperation loadingAsyncOperation;

    public static void Load(Scene scene)
    {
        // Only the latest target is kept, so a second Load before the callback runs replaces the
        // first.
        onLoaderCallback = () =>
        {
            GameObject loadingGameObject = new GameObject("Loading Game Object");
            loadingGameObject.AddComponent<LoadingMonoBehaviour>().StartCoroutine(LoadSceneAsync(scene));
        };

        SceneManager.LoadScene(Scene.Loading.ToString());
    }

    private static IEnumerator LoadSceneAsync(Scene scene)
    {
        yield return null;

        loadingAsyncOperation = SceneManager.LoadSceneAsync(scene.ToString());

        while (!loadingAsyncOperation.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Returns 1 before any async load has started. After that it returns the last operation's
    /// progress, even once that load is done.
    /// </summary>
    public static float GetLoadingProgress()
    {
        if (loadingAsyncOperation != null)
        {
            return loadingAsyncOperation.progress;
        }
        else
        {
            return 1f;
        }
    }

    // Callback load Loader.cs
    public static void LoaderCallback()
    {
        if (onLoaderCallback != null)
        {
            onLoaderCallback();
            // Cleared after running so later calls do nothing until the next Load.
            onLoaderCallback = null;
        }
    }
}
