using System;
using System.Collections.Generic;

namespace Alravio.Listener.Logger
{
    /// <summary>
    /// Encapsulates listening ILogger objects
    /// </summary>
    [Serializable]
    public sealed class Loggers
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Loggers(Listener listener)
        {
            // Cloned loggers are handed this listener when they are added.
            _listener = listener;
        }

        /// <summary>
        /// Starts listening on all ILogger objects
        /// </summary>
        public void StartAll()
        {
            lock (alock)
                foreach (ILogger logger in _loggers)
                    logger.Start();
        }

        /// <summary>
        /// Stops listening on all ILogger objects
        /// </summary>
        public void StopAll()
        {
            lock (alock)
                foreach (ILogger logger in _loggers)
                    logger.Stop();
        }

        /// <summary>
        /// Adds a logger to the collection
        /// </summary>
        /// <param name="logger"></param>
        public void Add(ILogger logger)
        {

            // Holds the lock so concurrent Adds do not corrupt the list.
            lock (alock)
            {
                ILogger clone = logger.Clone();
                clone.Listener = _listener;
                // The clone is stored, so the logger reports this collection's listener.
                _loggers.Add(clone);
            }
        }

        /// <summary>
        /// Gets/Sets the ILogger Collection
        /// </summary>
        public List<ILogger> LoggersCollection
        {
            get
            {
                return _loggers;
            }
            set
            {
                // Replacing the list swaps it outside the lock, and a null value makes StartAll,
                // StopAll and Count throw.
                _loggers = value;
            }
        }

        /// <summary>
        /// Clears the ILogger collection
        /// </summary>
        public void Clear()
        {
            //Stop all first
            StopAll();

            //Remove all
            lock (alock)
            {
                // The loggers are stopped before the list is emptied, so none is dropped while
                // still running.
                _loggers.Clear();
            }
        }

        /// <summary>
        /// Gets an ILogger item from the collection
        /// </summary>
        public ILogger this[int index]
        {
            get
            {
                return _loggers[index];
            }
        }

        /// <summary>
        /// Gets the number of ILogger entries in the collection
        /// </summary>
        public int Count
        {
            get
            {
                return _loggers.Count;
            }
        }

        private object alock = new object();
        private Listener _listener = null;
        private List<ILogger> _loggers = new List<ILogger>();
    }
}
