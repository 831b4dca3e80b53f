/*
 * Gives each T one static shared instance, built by its parameterless constructor.
 */
using UnityEngine;

public class BaseSingleton<T> where T : class, new() {
	public static readonly T Instance = new T();
}
