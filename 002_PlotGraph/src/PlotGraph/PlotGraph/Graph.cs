/*
 * Tracks a walk through a plot graph that starts at state 0. Edges for the current state come from
 * an OptimalActionStream, and an ActionNameMapper turns their integer labels into action names.
 * Each successful Navigate moves to the matched edge's target, loads that state's edges, updates
 * the priority list and logs the action name. Reset opens a new log and returns to state 0, but
 * leaves the priority list as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace PlotGraph
{
    public class Graph
    {
        public int Current()
        {
            return current.name;
        }
        private class Node
        {
            public int name { get; set; }
            public List<PlotGraphEdge> edges { get; set; }
            public Node(int name, List<PlotGraphEdge> edges)
            {
                this.name = name;
                this.edges = edges;
            }
            public bool hasEdges
            {
                get
                {
                    // True when any edge starts at this node; edges built by GetEdgesFor always
                    // carry the node's own state as their source.
                    return edges.FirstOrDefault(z => z.from == name) != null;
                }
            }
        }

        private const char delimiter = ',';

        Logger log;
        private ActionNameMapper mapper;
        private IActionStream stream;
        
        private Graph.Node current;
        private EdgePriorityList priorities;

        public Graph(string plotgraph, string map, string positions, string log, string id)
        {
            priorities = new EdgePriorityList();
            this.log = new Logger(log, id);
            this.log.Write(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString());
            mapper = new ActionNameMapper(map);
            stream = new OptimalActionStream(plotgraph, positions);
            current = new Node(0, GetEdgesFor(0));
        }
        public int GetPriority(string action)
        {
            if(priorities.ContainsKey(action))
            {
                return priorities[action];
            }
            return 0;
        }
        public List<string> Actions()
        {
            return current.edges.Select(z =>  mapper[z.label]).ToList();
        }
        public int? Navigate(string name)
        {
            // The match ignores case and takes the first fitting edge; with no match the walk
            // stays on the current state and null is returned.
            int? state = current.edges.FirstOrDefault(z => z.from.Equals(current.name) && mapper[z.label].ToLower().Equals(name.ToLower()))?.to;
            if(state == null)
            {
                return null;
            }
            current = new Node(state.Value, GetEdgesFor(state.Value));
            List<string> actions = Actions();
            // Keys for actions no longer offered are removed first, then every action of the new
            // state is passed to Add.
            priorities.RemoveAll(priorities.Select(z => z.Key).Except(actions).ToList());
            actions.ForEach(z => priorities.Add(z));
            log.Add(name);
            return state.Value;
        }
        private List<PlotGraphEdge> GetEdgesFor(int state)
        {
            try
            {
                // Field 1 of each comma-separated line is the label and field 2 the target, so "3,
                // 7, 12" read for state 3 gives an edge labelled 7 leading to state 12.
                return stream.Get(state).Select(z => new PlotGraphEdge(int.Parse(z.Split(delimiter)[1].Trim()), state, int.Parse(z.Split(delimiter)[2].Trim()))).ToList();
            }
            catch(FormatException)
            {
                // Only parse failures become this plain Exception; a line with fewer than three
                // fields raises IndexOutOfRangeException, which passes through.
                throw new Exception("There is a non-integer value in the plotgraph");
            }
        }
        public void Reset(string log, string id)
        {
            this.log = new Logger(log, id);
            this.log.Write(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString());
            current = new Node(0, GetEdgesFor(0));
        }
    }
}
