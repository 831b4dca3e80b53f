/*
 * An empty MonoBehaviour that adds no fields or behaviour of its own.
 */
using Velnelix.ServerAccess;
using UnityEngine;

public class BaseBattlecheck : MonoBehaviour
{
}
