/*
 * Runs the map's intro animations, each reporting completion through a callback. It hides a set of
 * cloud UI elements and scales the map scroll content up to full size. Initialize resets
 * Time.timeScale to 1 so these tweens play at normal speed when the scene starts.
 */
using System;
using _Main.Scripts.Map.Interfaces;
using DG.Tweening;
using DoozyUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

public class MapAnimationController : IMapAnimation, IInitializable
{
    private readonly ScrollRect _mapScrollRect;
    private readonly UIElement[] _clouds;

    public MapAnimationController(ScrollRect mapScrollRect, UIElement[] clouds)
    {
        _mapScrollRect = mapScrollRect;
        _clouds = clouds;
    }

    public void Initialize()
    {
        Time.timeScale = 1f;
    }

    public void HideClouds(Action onAnimationFinished)
    {
        // Only the last cloud's out-animation triggers the callback, so the clouds array must hold
        // at least one element.
        _clouds[_clouds.Length - 1].OnOutAnimationsFinish.AddListener(() => onAnimationFinished());
        foreach (UIElement cloud in _clouds)
        {
            cloud.Hide(false);
        }
    }

    public void ZoomMap(Action onZoomFinished)
    {
        _mapScrollRect.content.DOScale(Vector3.one, 2f).OnComplete(() => onZoomFinished());
    }
}
