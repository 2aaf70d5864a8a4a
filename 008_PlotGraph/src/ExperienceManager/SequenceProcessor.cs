/*
 * Starts actions one at a time and moves on as status messages report on the action most recently
 * started. The actions come either from a fixed list of strings or, group by group, from a
 * sequence, and are queued until Run starts them. Process reacts to started, succeeded and failed
 * reports. It can start the next action, commit, complete or roll back. State goes from None to
 * Running on the first start, to Committed at the sequence's primary point, and to Completed at
 * the end, with a callback for each of the last two.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExperienceManager
{
    public class SequenceProcessor : Processor
    {
        internal Action<SequenceProcessor> OnCommitted { get; set; }
        internal Action<SequenceProcessor> OnCompleted { get; set; }
        public enum ProcessorState { None, Running, Committed, Completed };

        public ProcessorState state { get; private set; }
        /// <summary>
        /// Count of succeeded reports so far; when it equals the sequence's primary value, the run
        /// reaches its commit point.
        /// </summary>
        private int current;
        private Medium.Sequence sequence;
        /// <summary>
        /// Most recently started action; incoming status messages are matched only against its
        /// name.
        /// </summary>
        private Medium.UnityAction current_action;
        private Queue<Medium.UnityAction> actions;
        /// <summary>
        /// Every action started, in start order, so that a failure can stop them in reverse.
        /// </summary>
        private List<Medium.UnityAction> startedActions;
        private bool player;
        private SequenceProcessor(ProcessCore core,
        Action<SequenceProcessor> committed,
        Action<SequenceProcessor> completed) : base(core)
        {
            this.state = ProcessorState.None;
            this.OnCompleted = completed;
            this.OnCommitted = committed;
            startedActions = new List<Medium.UnityAction>();
        }

        public SequenceProcessor(ProcessCore core,
            List<string> list,
            Action<SequenceProcessor> committed,
            Action<SequenceProcessor> completed) : this(core, committed, completed)
        {
            if (list == null)
            {
                Completed();
                return;
            }

            actions = new Queue<Medium.UnityAction>();
            startedActions = new List<Medium.UnityAction>();
            foreach (var item in list)
            {
                // A star makes an item wait for success before the next one starts, and unstarred
                // items get a null dontwait: for ["a", "b*"], Run starts a, then b at once, and
                // waits on b.
                var action = new Medium.UnityAction(item.Replace("*", "").Trim(), false);
                action.dontwait = item.Contains("*") ? false as bool? : null;
                actions.Enqueue(action);
            }
            Run();
        }

        protected override void Completed()
        {
            this.state = ProcessorState.Completed;
            if (OnCompleted != null)
                OnCompleted.Invoke(this);
            base.Completed();
        }

        public SequenceProcessor(ProcessCore core,
            Medium.Sequence sequence,
           Action<SequenceProcessor> committed,
            Action<SequenceProcessor> completed,
            bool player = false) : this(core, committed, completed)
        {
            this.player = player;
            if (sequence == null)
            {
                Completed();
                return;
            }
            this.current = 0;
            actions = new Queue<Medium.UnityAction>();
            this.sequence = sequence;
            Run();
        }

        override protected void Process(Message message)
        {
            // Quotes are stripped from both names before the prefix test, so quoted and unquoted
            // arguments still match.
            if (!(message is StatusMessage)
                || !message.action.Replace("'", string.Empty).StartsWith(current_action.action.Replace("'", string.Empty)))
            {
                return;
            }
            switch ((message as StatusMessage).status)
            {
                case Status.succeeded:
                    current++;
                    if (current == sequence?.primary)
                    {
                        if (ExperienceManager.SetCommitted(this))
                            Console.WriteLine("got committed " + ToString());
                    }
                    // When the primary point is reached and permission is refused, the run ends
                    // instead of starting the next action.
                    if (current == sequence?.primary && !ExperienceManager.GetPermission(player, this))
                    {
                        Completed();
                    }
                    else
                        Run();
                    break;
                case Status.started:
                    if (current == sequence?.primary)
                        Committed();
                    // An action marked dontwait true lets the next one start as soon as it is
                    // reported started.
                    if (current_action.dontwait == true)
                        Run();
                    break;
                case Status.failed:
                    // Icon toggling failures are treated as success and reprocessed, so they never
                    // fail the run.
                    if (message.action.Contains("DisableIcon") || message.action.Contains("EnableIcon"))
                    {
                        (message as StatusMessage).status = Status.succeeded;
                        Process(message);
                    }
                    else
                    {
                        // A failure after commitment is thrown instead of being passed to Failed,
                        // which acts only while Running.
                        if (state == ProcessorState.Committed)
                            throw new Exception("Oops! Action failed after being committed: '" + ToString() + "'");
                        Failed();
                    }
                    break;
                default:
                    break;
            }
        }


        private void Run()
        {
            // An empty queue is refilled from the sequence's next group; a list-built processor
            // has no sequence, so it finishes once its list is drained.
            if (actions.Count == 0)
            {
                var group = sequence?.Next();
                if (group != null)
                    group.ForEach((action) => actions.Enqueue(action));
            }
            if (actions.Count > 0)
            {
                current_action = actions.Dequeue();
                startedActions.Add(current_action);
                if (state == ProcessorState.None)
                    state = ProcessorState.Running;
                string msg = string.Format("start {0}", current_action.action);
                Console.WriteLine(msg);
                PlotGraph.Logger.WritePlot(msg);
                // A null dontwait starts the next action without waiting for any report, so
                // consecutive such actions all start in one call chain.
                if (current_action.dontwait == null)
                    Run();
            }
            else
            {
                // With nothing left to start, the run commits if it has not already, then
                // completes.
                Committed();
                Completed();
            }
        }

        private void Committed()
        {
            if (state != ProcessorState.Committed)
            {
                state = ProcessorState.Committed;
                if (OnCommitted != null)
                    OnCommitted.Invoke(this);
            }
        }

        protected override void Failed()
        {
            // Only a run that has not yet committed is rolled back; in the None, Committed or
            // Completed state nothing happens.
            if (state == ProcessorState.Running)  //failed before commit
            {
                state = ProcessorState.Completed;
                if (startedActions.Count > 0)
                {
                    //Complete all previous actions ('started')
                    //in reverse order of their start
                    for (int i = startedActions.Count - 1; i >= 0; i--)
                    {
                        Console.WriteLine("@stopped " + startedActions[i].action);
                        Console.WriteLine("stop {0}", startedActions[i].action);
                        base.Failed();
                    }
                }
            }
        }

        public override string ToString()
        {
            return sequence.ToString();
        }
    }
}
