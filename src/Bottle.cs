using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// -> بطری: پشته ای از رنگ ها، از پایین به بالا.<- 
/// </summary>
public class Bottle : MonoBehaviour
{
    public List<int> stack = new List<int>();

    [Header("-> One renderer for each unit, bottom first")]
    public SpriteRenderer[] items;
    public Sprite hidden_spr;

    [Header("-> Tap area around the bottle")]
    public Vector2 size = new Vector2(1, 2);
    public float selectHeight = 0.5f;

    private GamePlay gamePlay;
    private bool hide;
    private Vector3 homePos;

    public bool isEmpty => stack.Count == 0;

    /// <summary>
    /// Full and of one colour.
    /// </summary>
    public bool isEnd => stack.Count == gamePlay.capecity && stack.TrueForAll(x => x == stack[0]);

    public int CompletedIndexColor => stack[0];

    public Sprite CompletedColor => gamePlay.GetSprite(CompletedIndexColor);

    public void Init(GamePlay _gamePlay, int[] _stack, bool _hide)
    {
        gamePlay = _gamePlay;
        stack = new List<int>(_stack);
        hide = _hide;
        Draw();
    }

    public int Peek()
    {
        return stack[stack.Count - 1];
    }

    /// <summary>
    /// Takes the run of that colour on top of the other bottle, as far as there is room; 0 when
    /// full or the top differs.
    /// </summary>
    public int Push(int _color, Bottle _from)
    {
        if (stack.Count >= gamePlay.capecity || (!isEmpty && Peek() != _color))
            return 0;

        int count = Mathf.Min(_from.TopCount(), gamePlay.capecity - stack.Count);
        for (int i = 0; i < count; i++)
            stack.Add(_color);
        Draw();
        return count;
    }

    public void Pop(int _count, Bottle _to)
    {
        stack.RemoveRange(stack.Count - _count, _count);
        Draw();
        gamePlay.UpdateProgresBar();
        if (_to.isEnd)
            gamePlay.AddRewardBottle(_to);
    }

    private int TopCount()
    {
        int count = 0;
        for (int i = stack.Count - 1; i >= 0 && stack[i] == Peek(); i--)
            count++;
        return count;
    }

    /// <summary>
    /// Lifts the bottle; an empty or finished one can't be picked.
    /// </summary>
    public bool Select(bool _select)
    {
        if (_select && (isEmpty || isEnd))
            return false;

        transform.localPosition = homePos + Vector3.up * (_select ? selectHeight : 0);
        return true;
    }

    public bool ChekPop(Vector2 _pos)
    {
        return Inside(_pos);
    }

    public bool ChekPush(Vector2 _pos)
    {
        return Inside(_pos);
    }

    private bool Inside(Vector2 _pos)
    {
        return gameObject.activeInHierarchy
            && Mathf.Abs(_pos.x - transform.position.x) <= size.x / 2
            && Mathf.Abs(_pos.y - transform.position.y) <= size.y / 2;
    }

    /// <summary>
    /// The layout has just placed the bottle: that place is its home from now on.
    /// </summary>
    public void ResetPos(bool _fast)
    {
        homePos = transform.localPosition;
    }

    public void FalseClick()
    {
        StartCoroutine(Shake());
    }

    private IEnumerator Shake()
    {
        for (float t = 0; t < 0.3f; t += Time.deltaTime)
        {
            transform.localPosition = homePos + new Vector3(Mathf.Sin(t * 60) * 0.1f, 0);
            yield return null;
        }
        transform.localPosition = homePos;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// With hide, only the run of colour on top shows; the units under it show hidden_spr.
    /// </summary>
    private void Draw()
    {
        int top = stack.Count - (isEmpty ? 0 : TopCount());
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(i < stack.Count);
            if (i < stack.Count)
                items[i].sprite = hide && i < top ? hidden_spr : gamePlay.GetSprite(stack[i]);
        }
    }
}
