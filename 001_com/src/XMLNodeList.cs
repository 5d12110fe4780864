/*
 * ArrayList of XMLNodes used as a stack: Push appends and returns the new count, and Pop removes
 * and returns the last item.
 */
using System.Collections;

public class XMLNodeList:ArrayList
{
    public XMLNodeList()
    { }

    public XMLNode Pop()
    {
        XMLNode xi = null;
        xi = this[this.Count - 1] as XMLNode;
        this.Remove(xi);
        return xi;
    }

	public int Push(XMLNode item)
    {
        this.Add(item);
        return this.Count;
    }
}
