/*
 * Keeps a single, lazily created registry of secondary panels and makes sure at most one of them
 * is active: opening one deactivates every other registered panel. IsOpen reports whether any
 * registered panel is active.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 解决了再次打开二级UI会发生层级关系交叉问题
/// </summary>
public class SecondLevelUI
{
    private static SecondLevelUI _instance;

    List<GameObject> gameObjects;

    public SecondLevelUI()
    {
        gameObjects = new List<GameObject>();
    }

    public static SecondLevelUI GetInstance
    {
        get
        {
            // Created on first access. The constructor is public, so other instances with their
            // own separate lists can still be made.
            if (_instance == null)
            {
                _instance = new SecondLevelUI();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 添加二级导航对象
    /// </summary>
    /// <param name="obj"></param>
    public void AddSecondObj(GameObject obj)
    {
        if (!gameObjects.Contains(obj))
        {
            gameObjects.Add(obj);
        }
    }

    /// <summary>
    /// 打开二级导航
    /// </summary>
    /// <param name="obj"></param>
    public void OpenSecondUI(GameObject obj)
    {
        if (!gameObjects.Contains(obj))
        {
            gameObjects.Add(obj);
        }
        obj.SetActive(true);
        // The target is activated before the others are turned off. Registered objects, including
        // duplicates of the target, are skipped by reference comparison.
        for (int i = 0; i < gameObjects.Count; i++)
        {
            if (gameObjects[i] != obj)
            {
                gameObjects[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 是否有二级导航界面打开
    /// </summary>
    /// <returns></returns>
    public bool IsOpen()
    {
        bool isOpen = false;
        for (int i = 0; i < gameObjects.Count; i++)
        {
            // Uses activeSelf, so a panel whose own flag is on counts as open even if a parent is
            // inactive.
            if (gameObjects[i].activeSelf)
            {
                isOpen = true;
                break;
            }
        }
        return isOpen;
    }
}
