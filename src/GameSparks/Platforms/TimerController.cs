/*
 * Drives a set of registered timers from one clock. Initialize records the start time, and each
 * Update measures the elapsed ticks and passes the same delta to every timer in the order they
 * were added.
 */
using System;
using System.Collections.Generic;

namespace GameSparks.Platforms
{
    public class TimerController
    {
        private long timeOfLastUpdate;
        private List<IControlledTimer> timers = new List<IControlledTimer>();

        public TimerController()
        {
        }

        public void Initialize()
        {
            // Call this before the first Update; otherwise timeOfLastUpdate is still 0, and the
            // first delta is the whole tick count since year 1.
            timeOfLastUpdate = DateTime.UtcNow.Ticks;
        }

        public void Update()
        {
            // Ticks are 100 ns units, so with last = 1,000,000 and now = 1,500,000 the delta is
            // 500,000 ticks, which is 50 ms.
            var deltaTime = DateTime.UtcNow.Ticks - timeOfLastUpdate;
            // Adding the delta sets the base to exactly the instant just read, so time between
            // calls is neither lost nor counted twice.
            timeOfLastUpdate += deltaTime;
            // Timers must not call AddTimer or RemoveTimer from inside their Update, because List
            // enumeration throws InvalidOperationException when the list changes.
            foreach (var timer in timers)
            {
                timer.Update(deltaTime);
            }
        }

        public void AddTimer(IControlledTimer timer)
        {
            timers.Add(timer);
        }

        public void RemoveTimer(IControlledTimer timer)
        {
            timers.Remove(timer);
        }
    }
}
