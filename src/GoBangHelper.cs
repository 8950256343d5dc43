/*
 * Finds a run of five or more same-coloured stones through the stone just placed on a 15×15 board,
 * with indices 0 to 14. The move is taken to be the last entry of chessList, keyed as (x, y) with
 * x held in lastY and y in lastX. Four lines are tested in turn: varying key.y, varying key.x, the
 * diagonal where both rise together, and the anti-diagonal. Each scan goes outward at most four
 * cells on each side and stops at an empty cell or a cell of the other colour. The method returns
 * the collected stones for the first line that reaches five and null if none does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoBangHelper
{
    public static Dictionary<Vector2, UI_PieceImageElement> getJoinedPieces(Dictionary<Vector2, UI_PieceImageElement> chessList)
    {
        // The names are swapped on purpose: lastX holds the key's y and lastY the key's x, and
        // every key below is built as (lastY, lastX). Last() throws on an empty dictionary.
        int lastX = (int)chessList.Last().Key.y;
        int lastY = (int)chessList.Last().Key.x;

        Dictionary<Vector2, UI_PieceImageElement> joinedPieceList = new Dictionary<Vector2, UI_PieceImageElement>();
        UI_PieceImageElement pieceImageElement;

        //得到刚落下棋子属于哪一色
        chessList.TryGetValue(chessList.Last().Key, out pieceImageElement);
        // A null piece gives an empty dictionary rather than null, so callers can tell this case
        // apart from "no five in a row".
        if (pieceImageElement == null)
        {
            return joinedPieceList;
        }
        bool isCurChessturnBlack = pieceImageElement.isBlackPiece();

        //5个为一轮计算，判断落下棋子 横方向 竖方向 的最近棋子联通的棋子数量
        {
            // Line along key.y with key.x fixed. Example: with a stone placed at (7,7) and
            // same-coloured stones at (7,6) down to (7,3), the backward loop brings cnt to 5 and
            // the method returns those five stones.
            int cnt = 1;//刚落下的这一枚棋子按需求规定要计入到数量里
            // Clamping to lastX±4 caps each side at four cells, so a returned run holds at most
            // nine stones.
            int minX = lastX - 4;
            if (minX < 0)
            {
                minX = 0;
            }

            int maxX = lastX + 4;
            if (maxX > 14)
            {
                maxX = 14;
            }

            for (int y = lastX - 1; y >= minX; y--)
            {
                if (y < 0)
                {
                    break;
                }

                Vector2 key = new Vector2(lastY, y);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }
            // The placed stone is added after the backward scan, so it is counted in cnt from the
            // start but appears in the result either way.
            joinedPieceList.Add(new Vector2(lastY, lastX), pieceImageElement);

            // A run found on the backward side alone is returned before the forward side is
            // scanned, so the result may leave out same-coloured stones beyond the placed one.
            if (cnt >= 5)
            {
                return joinedPieceList;
            }

            for (int y = lastX + 1; y <= maxX; y++)
            {
                if (y > 14)
                {
                    break;
                }

                Vector2 key = new Vector2(lastY, y);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }

            if (cnt >= 5)
            {
                return joinedPieceList;
            }
        }

        {
            int cnt = 1;//刚落下的这一枚棋子按需求规定要计入到数量里
            // Clear drops the stones gathered for the previous line, so each line is judged on its
            // own.
            joinedPieceList.Clear();
            int minY = lastY - 4;
            if (minY < 0)
            {
                minY = 0;
            }

            int maxY = lastY + 4;
            if (maxY > 14)
            {
                maxY = 14;
            }

            // Line along key.x with key.y fixed.
            for (int x = lastY - 1; x >= minY; x--)
            {
                if (x < 0)
                {
                    break;
                }

                Vector2 key = new Vector2(x, lastX);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }
            joinedPieceList.Add(new Vector2(lastY, lastX), pieceImageElement);

            if (cnt >= 5)
            {
                return joinedPieceList;
            }

            for (int x = lastY + 1; x <= maxY; x++)
            {
                if (x > 14)
                {
                    break;
                }

                Vector2 key = new Vector2(x, lastX);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }

            if (cnt >= 5)
            {
                return joinedPieceList;
            }
        }

        {
            int cnt = 1;//刚落下的这一枚棋子按需求规定要计入到数量里
            joinedPieceList.Clear();
            // Diagonal where key.x and key.y change by the same step. Example: from lastX=2,
            // lastY=5, x=1 gives key (4,1) and x=0 gives key (3,0).
            int minX = lastX - 4;
            int maxX = lastX + 4;

            if (minX < 0)
            {
                minX = 0;
            }

            if (maxX > 14)
            {
                maxX = 14;
            }

            for (int x = lastX - 1; x >= minX; x--)
            {
                int y = lastY - (lastX - x);
                // The clamp above bounds only one axis, so the derived coordinate is checked here
                // and the scan stops at the board edge.
                if (y < 0 || y > 14)
                {
                    break;
                }

                Vector2 key = new Vector2(y, x);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }
            joinedPieceList.Add(new Vector2(lastY, lastX), pieceImageElement);

            if (cnt >= 5)
            {
                return joinedPieceList;
            }

            for (int x = lastX + 1; x <= maxX; x++)
            {
                int y = lastY - (lastX - x);
                if (y < 0 || y > 14)
                {
                    break;
                }

                Vector2 key = new Vector2(y, x);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }

            if (cnt >= 5)
            {
                return joinedPieceList;
            }
        }

        {
            int cnt = 1;//刚落下的这一枚棋子按需求规定要计入到数量里
            joinedPieceList.Clear();
            // Anti-diagonal where key.x rises as key.y falls. Example: from lastX=2, lastY=5, x=1
            // gives key (6,1), and x=3 on the forward side gives key (4,3).
            int minX = lastX - 4;
            int maxX = lastX + 4;

            if (minX < 0)
            {
                minX = 0;
            }

            if (maxX > 14)
            {
                maxX = 14;
            }

            for (int x = lastX - 1; x >= minX; x--)
            {
                int y = lastY + (lastX - x);
                if (y < 0 || y > 14)
                {
                    break;
                }

                Vector2 key = new Vector2(y, x);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }
            joinedPieceList.Add(new Vector2(lastY, lastX), pieceImageElement);

            if (cnt >= 5)
            {
                return joinedPieceList;
            }

            for (int x = lastX + 1; x <= maxX; x++)
            {
                int y = lastY + (lastX - x);
                if (y < 0 || y > 14)
                {
                    break;
                }

                Vector2 key = new Vector2(y, x);
                UI_PieceImageElement curChess;
                chessList.TryGetValue(key, out curChess);
                if (curChess == null || curChess.isBlackPiece() != isCurChessturnBlack)
                {
                    break;
                }
                cnt++;
                joinedPieceList.Add(key, curChess);
            }

            if (cnt >= 5)
            {
                return joinedPieceList;
            }
        }

        // Null means no line through the placed stone has five stones.
        return null;
    }
}
