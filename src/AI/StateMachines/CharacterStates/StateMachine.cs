/*
 * Per-character state machine component. When first enabled, it builds one instance of every state
 * and starts in IDLE. After that it forwards input and each frame's update to the current state
 * and raises enter, update and exit events around them. SetState performs every switch, exiting
 * the old state before entering the new one, and hits enter through ProcessHit. OnHitState and
 * MinigameState expose two of the mapped instances for direct use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum StateMachineEventType
{
    ENTER, UPDATE, EXIT
}

/// <summary>
/// Only HIT makes the base hit handler deal damage; STRICKEN can turn a BLOCKED result into HIT.
/// </summary>
public enum HitResult
{
    HIT, BLOCKED, DODGED, CRITICAL
}

public class StateMachineEventArgs : EventArgs
{
    public StateMachineEventArgs()
    {
        
    }
    public CharacterStateType State { get; set; }

    public StateMachineEventType Event { get; set; }
}

public class StateMachine : CharacterComponent
{
    public delegate void StateMachineEventHandler(Character sender, StateMachineEventArgs e);

    public AbstractStateMachineState CurrentState { get; set; }
    /// <summary>
    /// Holds one state for every enum value except ABSTRACT, so SetState(ABSTRACT) makes the
    /// indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<CharacterStateType, AbstractStateMachineState> StatesMap;

    public AbstractStateMachineState OnHitState;
    public StateMINIGAME MinigameState;
    //Events args
    private StateMachineEventArgs OnEnterEventArgs;
    private StateMachineEventArgs OnUpdateEventArgs;
    private StateMachineEventArgs OnExitEventArgs;

    private event StateMachineEventHandler OnStateEnterEvent;
    private event StateMachineEventHandler OnStateUpdateEvent;
    private event StateMachineEventHandler OnStateExitEvent;
    
    private void OnEnterEventSubscribe(StateMachineEventHandler callback)
    {
        OnStateEnterEvent += callback;
    }

    private void OnUpdateEventSubscribe(StateMachineEventHandler callback)
    {
        OnStateUpdateEvent += callback;
    }

    private void OnExitEventSubscribe(StateMachineEventHandler callback)
    {
        OnStateExitEvent += callback;
    }

    private void OnStateEnter()
    {
        if (OnStateEnterEvent != null)
        {
            this.OnEnterEventArgs.Event = StateMachineEventType.ENTER;
            this.OnEnterEventArgs.State = this.CurrentState.StateType;
            this.OnStateEnterEvent(this.character, this.OnEnterEventArgs);
        }
    }

    private void OnStateUpdate()
    {
        if (OnStateUpdateEvent != null)
        {
            this.OnUpdateEventArgs.Event = StateMachineEventType.UPDATE;
            this.OnUpdateEventArgs.State = this.CurrentState.StateType;
            this.OnStateUpdateEvent(this.character, this.OnUpdateEventArgs);
        }
    }

    private void OnStateExit()
    {
        if (OnStateExitEvent != null)
        {
            this.OnExitEventArgs.Event = StateMachineEventType.EXIT;
            this.OnExitEventArgs.State = this.CurrentState.StateType;
            this.OnStateExitEvent(this.character, this.OnExitEventArgs);
        }
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so OnEnable does the first setup and Start returns here.
    /// Both null checks make setup run once, so disabling and re-enabling keeps the current state.
    /// </summary>
    void Start()
    {
        if (StatesMap != null)
            return;
        this.InitStatesMap();
        this.InitEvents();
        this.SetState(CharacterStateType.IDLE);
    }

    void OnEnable()
    {
        if(StatesMap == null)
        {
            this.InitStatesMap();
            this.InitEvents();
            this.SetState(CharacterStateType.IDLE);
        }
    }

    /// <summary>
    /// The state constructors read this component's character, so it must be available when this
    /// runs.
    /// </summary>
    private void InitStatesMap()
    {
        this.StatesMap = new Dictionary<CharacterStateType, AbstractStateMachineState>();
        StatesMap.Add(CharacterStateType.TEMPLATE, new StateTEMPLATE(this));
        StatesMap.Add(CharacterStateType.IDLE, new StateIDLE(this));
        StatesMap.Add(CharacterStateType.WALK, new StateWALK(this));
        StatesMap.Add(CharacterStateType.RUN, new StateRUN(this));
        StatesMap.Add(CharacterStateType.SPRINT, new StateSPRINT(this));
        StatesMap.Add(CharacterStateType.PARRY, new StatePARRY(this));
        StatesMap.Add(CharacterStateType.DODGE, new StateDODGE(this));
        StatesMap.Add(CharacterStateType.STRICKEN, new StateSTRICKEN(this));
        StatesMap.Add(CharacterStateType.INTERRUPTED, new StateINTERRUPTED(this));
        StatesMap.Add(CharacterStateType.STUNNED, new StateSTUNNED(this));
        StatesMap.Add(CharacterStateType.GRABBED, new StateGRABBED(this));
        StatesMap.Add(CharacterStateType.TAKE, new StateTAKE(this));
        StatesMap.Add(CharacterStateType.ATTACK, new StateATTACK(this));
        StatesMap.Add(CharacterStateType.GRAB, new StateGRAB(this));
        StatesMap.Add(CharacterStateType.KO, new StateKO(this));
        StatesMap.Add(CharacterStateType.EAT, new StateEAT(this));
        StatesMap.Add(CharacterStateType.DIALOGUE, new StateDIALOGUE(this));
        StatesMap.Add(CharacterStateType.MINIGAME, new StateMINIGAME(this));
        OnHitState = StatesMap[CharacterStateType.STRICKEN];
        this.MinigameState = (StateMINIGAME)StatesMap[CharacterStateType.MINIGAME];
    }
    
    /// <summary>
    /// Must run before the first SetState, because raising the enter event writes into these
    /// objects.
    /// </summary>
    private void InitEvents()
    {
        this.OnEnterEventArgs = new StateMachineEventArgs ();
        this.OnUpdateEventArgs = new StateMachineEventArgs();
        this.OnExitEventArgs = new StateMachineEventArgs();
    }

    /// <summary>
    /// The exit event reads CurrentState before it is replaced. A nested SetState from inside
    /// EnterState, as STUNNED makes at zero health, finishes first, and the outer enter event then
    /// reports the final state.
    /// </summary>
    public void SetState(CharacterStateType stateType)
    {

        if (CurrentState != null)
        {
            CurrentState.ExitState();
            OnStateExit();
        }
        CurrentState = StatesMap[stateType];
        CurrentState.EnterState();
        OnStateEnter();

        
    }


    public void ProcessInputEvent(InputEvent e)
    {
        CurrentState.ProcessInputEvent(e);
    }


    public HitEventArgs ProcessHit(Character attacker, HitEventArgs e, Character target)
    {
      
        // Always goes to the STRICKEN instance whatever the current state is, so the current
        // state's own ToSTRIKEN override is not used on this path.
        return StatesMap[CharacterStateType.STRICKEN].ToSTRIKEN(attacker, e, target);

    }


    /// <summary>
    /// The update event is raised after StateUpdate, so handlers see any switch the state made this
    /// frame.
    /// </summary>
    void Update()
    {
       
        CurrentState.StateUpdate();
        OnStateUpdate();
        
    }

    
}
