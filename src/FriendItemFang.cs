/*
 * Declares a FriendsItem subclass that adds no members of its own.
 */
using LiteDB;
using UnityEngine;
using UnityEngine.Events;

public class FriendItemFang : FriendsItem
{
}
