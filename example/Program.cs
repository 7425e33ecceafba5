extern alias Xml;
using System;
using Xml::System.Xml;

// Prints the nodes of an XML file, one line each, indented by depth: NodeType, Name, Value and attributes.
class Program
{
    static int Main(string[] args)
    {
        var reader = new XmlTextReader(args[0]);
        try
        {
            while (reader.Read())
            {
                Console.Write(new string(' ', 2 * reader.Depth) + reader.NodeType + " " + reader.Name + " " + reader.Value.Replace("\n", "\\n"));
                while (reader.MoveToNextAttribute())
                    Console.Write(" [" + reader.Name + "=" + reader.Value + "]");
                Console.WriteLine();
            }
            return 0;
        }
        catch (XmlException e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
        finally
        {
            reader.Close();
        }
    }
}
