/*
 * Plain data holder for a gift entry: id, name, cost and path.
 */
using UnityEngine;

public class GiftData{
    public int id { get; set; }
    public string Name { get; set; }
    public int Cost { get; set; }
    public string Path { get; set; }
}
