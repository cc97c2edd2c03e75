/*
 * Base node of an AI behaviour tree. Each task belongs to a commander, may have a parent, and
 * updates its child tasks in order. Tasks are built with Create, which wires the controller and
 * parent and registers the child. Subclasses call base.Update first, so children run before their
 * parent's own logic on each update.
 */
using UnityEngine;
using System.Collections.Generic;

public class AITask
{
    #region Properties

    protected CharacterCommander controller;
    protected Character myCharacter { get { return controller.character; } }

    protected AITask parentTask;
    public bool enabled = true;
    protected List<AITask> subTasks = new List<AITask>();

    #endregion

    #region Constructores

    public static T Create<T>(CharacterCommander controller, bool enabled = true) where T : AITask
    {
        // Activator needs T to have a public parameterless constructor.
        T task = (T)System.Activator.CreateInstance(typeof(T));
        task.controller = controller;
        task.enabled = enabled;
        return task;
    }

    public static T Create<T>(AITask parentTask, bool enabled = true) where T : AITask
    {
        T task = Create<T>(parentTask.controller, enabled);
        task.parentTask = parentTask;
        parentTask.subTasks.Add(task);
        return task;
    }

    #endregion

    #region Functions

    public virtual void Update()
    {
        foreach (var task in subTasks)
        {
            // A disabled task skips its whole subtree.
            if (!task.enabled)
                continue;
            task.Update();
        }
    }

    protected void ToggleSubTask<T>(bool toggle) where T : AITask
    {
        // Affects direct children only, including subclasses of T.
        foreach (var task in subTasks)
        {
            if (task is T)
                task.enabled = toggle;
        }
    }

    protected void EnableSubTask<T>() where T : AITask
    {
        ToggleSubTask<T>(true);
    }

    protected void DisableSubTask<T>() where T : AITask
    {
        ToggleSubTask<T>(false);
    }

    public override string ToString()
    {
        string ret = this.GetType().Name + ": " + enabled + "\n";
        foreach (var task in subTasks)
        {
            ret += task;
        }
        return ret;
    }
    #endregion
}
