using UnityEngine;

/// <summary>
/// 複数のラベルを組み合わせて表示するオブジェクトの目印
/// </summary>
public class UILabelCombine : MonoBehaviour
{
}
