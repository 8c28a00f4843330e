/*
 * ScriptableObject that stores a serialized list of widget entries, each with an id, a prefab path
 * and a pool flag. It offers add, remove, indexed lookup, count and sorting by id name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
[System.Serializable]
public class WidgetData
{
    public milaTor.Widget.WidgetName Id;
    public string perfabPath;
    public bool PoolOnLoad;
}
public class WidgetDatabase : ScriptableObject
{

    [SerializeField]
    private List<WidgetData>
        database;

    void OnEnable()
    {
        //Check if the list is already init
        if (database == null)
        {
            // After OnEnable the list is never null, so the other members can use it directly.
            database = new List<WidgetData>();
        }
    }

    public void Add(WidgetData npc)
    {

        database.Add(npc);
    }

    public void Remove(WidgetData npc)
    {

        database.Remove(npc);
    }
    public void RemoveAt(int index)
    {

        database.RemoveAt(index);
    }
    public int COUNT
    {

        get
        { return database.Count; }
    }

    public WidgetData GameUI(int index)
    {

        // ElementAt throws when the index is outside 0 to COUNT minus 1.
        return database.ElementAt(index);
    }
    public void SortAlphabeticallyAtoZ()
    {
        database.Sort(delegate (WidgetData x, WidgetData y)
        {
            // Entries are ordered by the enum member's name, not by its numeric value.
            return string.Compare(x.Id.ToString(), y.Id.ToString());
        });
    }

    public List<WidgetData> GetDatabase()
    {
        // Returns the stored list itself, so changes made by callers change the database.
        return database;
    }
}
