/*
 * Plays named sprite animations from a list by swapping the renderer's sprite, and Start loops the
 * first one if nothing was asked for earlier. Play restarts time and frame unless that animation
 * is already playing, but it always takes the new loop flag. An unknown name or an empty frame
 * list leaves the animator stopped. Update turns elapsed time into a frame; past the end, a
 * looping animation restarts at frame 0, while a one-shot one holds its last frame, stops and
 * sends its end message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SpriteAnimation
{
    public string name = string.Empty;
    public Sprite[] frames = new Sprite[0];
    public float framesPerSecond = 12;
    // Message sent to the GameObject when the animation has shown its last frame (e.g. "hEATED")
    public string messageOnEnd = string.Empty;
}

public class SpriteAnimator : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public List<SpriteAnimation> animations = new List<SpriteAnimation>();

    public bool playing;
    public int frame;

    SpriteAnimation _current;
    bool _loop;
    float _time;

    void Awake()
    {
        if (spriteRenderer == null)
            spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        // Nothing asked yet: the first animation runs by itself
        if (_current == null && animations.Count > 0)
            Play(animations[0].name, true);
    }

    public void Play(string name, bool loop)
    {
        _loop = loop;
        if (IsPlaying(name))
            return;

        _current = animations.Find(a => a.name == name);
        _time = 0;
        frame = 0;
        playing = _current != null && _current.frames.Length > 0;
        if (playing)
            spriteRenderer.sprite = _current.frames[0];
    }

    public bool IsPlaying(string name)
    {
        return playing && _current.name == name;
    }

    void Update()
    {
        if (!playing)
            return;

        _time += Time.deltaTime;
        // At 12 fps, 0.3 s gives (int)3.6, which is frame 3.
        frame = (int)(_time * _current.framesPerSecond);

        if (frame >= _current.frames.Length)
        {
            if (_loop)
            {
                _time = 0;
                frame = 0;
            }
            else
            {
                frame = _current.frames.Length - 1;
                playing = false;
            }
        }

        spriteRenderer.sprite = _current.frames[frame];

        // Sent once: with playing now false, later Updates return early.
        if (!playing && _current.messageOnEnd != string.Empty)
            gameObject.SendMessage(_current.messageOnEnd);
    }
}
