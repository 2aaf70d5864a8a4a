using System.Collections.Generic;
using System.Linq;

namespace ExperienceManager
{
    /// <summary>
    /// Hands each message from the game to the processors running
    /// </summary>
    public class ProcessCore
    {
        private List<Processor> processors = new List<Processor>();

        internal void Add(Processor processor)
        {
            processors.Add(processor);
        }

        internal void Remove(Processor processor)
        {
            processors.Remove(processor);
        }

        internal void Process(Message message)
        {
            // The snapshot lets processors register or remove themselves during Receive. Ones
            // created here do not get the current message.
            foreach (var processor in processors.ToList())
            {
                processor.Receive(message);
            }
        }
    }

    /// <summary>
    /// Something that runs on the game's messages from the moment it is made until it completes or fails
    /// </summary>
    public abstract class Processor
    {
        private ProcessCore core;

        protected Processor(ProcessCore core)
        {
            this.core = core;
            // Registering in the base constructor means a processor gets messages from the moment
            // it is built until Completed or Failed removes it.
            core.Add(this);
        }

        internal void Receive(Message message)
        {
            Process(message);
        }

        protected abstract void Process(Message message);

        protected virtual void Completed()
        {
            core.Remove(this);
        }

        protected virtual void Failed()
        {
            core.Remove(this);
        }
    }
}
