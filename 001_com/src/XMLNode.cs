/*
 * A Hashtable keyed by attribute or child name, walked by paths such as "root>0>version" that
 * alternate names with list indexes. GetNodeList, GetNode and GetValue all call GetObject and cast
 * its result, which gives null on a type mismatch.
 */
using System;
using System.Collections;

//if you want to get childnode's value,you can use node["childnode"].
public class XMLNode:Hashtable
{
    public XMLNode()
    {
    }

    /// <summary>
    /// list is [nodename1>index>nodename2>...];
    /// </summary>
	public XMLNodeList GetNodeList(string path)
    {
        return this.GetObject(path) as XMLNodeList;
    }

    public XMLNode GetNode(string path)
    {
        return this.GetObject(path) as XMLNode;
    }

    public string GetValue(string path)
    {
        return this.GetObject(path) as string;
    }

    /// <summary>
    /// if equal null,invoker need to consider.
    /// </summary>
    private object GetObject(string path)
    {
        // A name whose value is not an ArrayList ends the walk at once, so a missing key gives
        // null and an attribute string is returned directly. A list makes the next segment an
        // index; for example, "root>0" reads the "root" list and returns its element 0.
        string[] strs = path.Split('>');
        int length = strs.Length;
        XMLNode node = this;
        XMLNodeList list = null;
        bool isList = false;
		object result;
        for (int i = 0; i < length; i++)
        {
            if (isList)
            {
                node = list[int.Parse(strs[i])] as XMLNode;
				result = node;
                isList = false;
            }
            else
            {
				result = node[strs[i]];
                if (result is ArrayList)
                {
                    list = result as XMLNodeList;
                    isList = true;
                }
				else
				{
						return result;
				}
            }
        }

        if (isList)
        {
            return list;
        }
        else
        {
            return node;
        }
    }
}
