// Stand-in for Common.FSM: a finite state machine of named states, their actions and event transitions.
using System.Collections.Generic;

namespace Common.FSM
{
    public class FSM
    {
        public FSMState CurrentState;
        private Dictionary<string, FSMState> states = new Dictionary<string, FSMState>();

        public FSM(string name)
        {
        }

        public FSMState AddState(string name)
        {
            var state = new FSMState(name, this);
            states[name] = state;
            return state;
        }

        public void Start(string stateName)
        {
            Enter(states[stateName]);
        }

        public void Update()
        {
            var state = CurrentState;
            for (int i = 0; i < state.Actions.Count && CurrentState == state; i++)
            {
                state.Actions[i].OnUpdate();
            }
        }

        internal void Enter(FSMState state)
        {
            CurrentState = state;
            foreach (var action in state.Actions)
            {
                action.OnEnter();
            }
        }
    }

    public class FSMState
    {
        public string Name;
        public List<FSMAction> Actions = new List<FSMAction>();
        private FSM fsm;
        private Dictionary<string, FSMState> transitions = new Dictionary<string, FSMState>();

        internal FSMState(string name, FSM fsm)
        {
            Name = name;
            this.fsm = fsm;
        }

        public void AddAction(FSMAction action)
        {
            Actions.Add(action);
        }

        public void AddTransition(string eventName, FSMState target)
        {
            transitions[eventName] = target;
        }

        // An event with no transition from this state leaves the machine as it is.
        public void SendEvent(string eventName)
        {
            FSMState target;
            if (!transitions.TryGetValue(eventName, out target))
            {
                return;
            }
            foreach (var action in Actions)
            {
                action.OnExit();
            }
            fsm.Enter(target);
        }
    }

    public class FSMAction
    {
        private FSMState owner;

        public FSMAction(FSMState owner)
        {
            this.owner = owner;
        }

        public FSMState GetOwner()
        {
            return owner;
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }
    }
}
