/*
 * Holds one log level, with its id, depth, description and start time fixed at construction, plus
 * a counter of entries per EventType.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Log
{
   public class Level
   {
      readonly int level;
      readonly string description;
      readonly int id;
      readonly DateTime startTime;
      /// <summary>
      /// Error, Warning, Attention and Done start at zero; Counter returns this same dictionary, so
      /// callers change counts in place.
      /// </summary>
      readonly IDictionary<EventType, int> counter = new Dictionary<EventType, int>() { { EventType.Error, 0 }, { EventType.Warning, 0 }, { EventType.Attention, 0 }, { EventType.Done, 0 } };

      public Level(int id, int depth, string description, DateTime startTime)
      {
          this.id = id;
          // The depth argument is stored in the field named level and read back through Depth.
          level = depth;
          this.description = description;
          this.startTime = startTime;
      }

      public DateTime StartTime
      {
          get { return startTime; }
      }

      public int ID
      {
          get { return id; }
      }

      public string Description
      {
          get { return description; }
      }

      public int Depth
      {
          get { return level; }
      }

      public IDictionary<EventType, int> Counter
      {
          get { return counter; }
      }
   }
}
