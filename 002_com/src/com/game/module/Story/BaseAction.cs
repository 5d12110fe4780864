/*
 * Base for story actions built from XML nodes: ParseNode reads the node, Run starts the action,
 * and a subclass calls Finish to set finished. By default an action can be interrupted, and every
 * hook does nothing.
 */
using Com.Game.Module.Story;
using com.u3d.bases.debug;

namespace Com.Game.Module.Story
{

	public class BaseAction : IParseNode
	{
		protected bool block;
		protected bool finished;
		
		protected virtual void Finish()
		{
			finished = true;
		}

		public virtual bool CanInterrupt
		{
			get { return true; }
		}

        virtual public bool MannualSwitch
        {
            get { return false; }
        }

        virtual public bool CanMannualSwitch
        {
            get { return false; }
        }

        virtual public void Run()
        {
        }

        virtual public void Stop()
        {
        }

        virtual public void AfterPlayed()
        {
        }

        virtual public void ParseNode(XMLNode node)
        {
        }

        virtual public void Clear()
        {
        }

    }


}
