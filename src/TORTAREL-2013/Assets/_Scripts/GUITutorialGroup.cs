using UnityEngine;
using System;

public class GUITutorialGroup : MonoBehaviour
{
    public float duration = 5f;
    public Vector3 offset = new Vector3(0, 3, 0);

    public event Action OnEnd;

    Transform _target;

    // Shows the group by the target for a while; showing it again keeps it shown
    public GUITutorialGroup Show(Transform target)
    {
        _target = target;
        gameObject.SetActive(true);

        CancelInvoke("Hide");
        Invoke("Hide", duration);

        return this;
    }

    void Update()
    {
        transform.position = _target.position + offset;
    }

    void Hide()
    {
        gameObject.SetActive(false);

        Action onEnd = OnEnd;
        OnEnd = null;
        if (onEnd != null)
            onEnd();
    }
}
