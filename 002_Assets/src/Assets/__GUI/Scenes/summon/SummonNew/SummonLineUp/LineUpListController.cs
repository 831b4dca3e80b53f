/*
 * Relays list moves to LineUpListView. After each move finishes, it tells listeners which
 * direction arrows to show, based on the centered item's position.
 */
using System;
using UnityEngine;

namespace Summon
{
    public class LineUpListController : MonoBehaviour
    {
        public LineUpListView view;
        public Action<EnumDirection> OnChangeDirection;

        void Awake()
        {
            view.OnMoveFinished = new Action<GameObject>( OnViewMovieFinished );
        }

        public void Generate(int boxID, int rarity)
        {
            view.GenerateList(boxID, rarity);
        }

        void OnViewMovieFinished(GameObject go)
        {
            // An empty or single-item list shows no arrows.
            if (view.listRoot.childCount <= 1)
            {
                SendDirectionTipDelegate(EnumDirection.None);
                return;
            }

            // Item names must be their numeric index or int.Parse throws. With five items, "0"
            // gives Right, "4" gives Left, and "2" gives Both.
            int index = int.Parse(go.name);
            if (index == 0)
            {
                SendDirectionTipDelegate(EnumDirection.Right);
                return;
            }

            if (index == view.listRoot.childCount - 1)
            {
                SendDirectionTipDelegate(EnumDirection.Left);
                return;
            }

            SendDirectionTipDelegate(EnumDirection.Both);
        }

        void SendDirectionTipDelegate(EnumDirection dir)
        {
            if (OnChangeDirection != null)
            {
                OnChangeDirection(dir);
            }
        }

        public void MoveList(EnumDirection dir)
        {
            view.OnMove(dir);
        }
    }
}
