/*
 * Stores the book list as a Unity asset and disables non-whitelisted books in demo mode. It
 * unlocks a book on its first acquisition with a notification and an achievement, and returns a
 * book's name or content in the current language.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class BookData : ScriptableObject
{
    public List<Book> books;

    public BookData()
    {

    }
    /// <summary>
    /// Acts only when GlobalSystemData.IsDemo() is true, and only ever disables books.
    /// </summary>
    public void CheckIntegrity()
    {
        if (GlobalSystemData.IsDemo())
        {
            foreach (Book book in books)
            {
                bool isWhiteList = GlobalSystemData.IsWhiteListBook(book.bookID);
                if (!isWhiteList)
                {
                    book.isEnable = false;
                }
            }
        }
    }

    /// <summary>
    /// id is a list index. A repeat call on an enabled book does nothing, so the notification and
    /// achievement fire only once. The notification receives bookID, while the achievement receives
    /// the index.
    /// </summary>
    public void AcquireBook(int id)
    {
        if (!books[id].isEnable)
        {
            books[id].isEnable = true;
            GameMain.Instance.UI.notificationWindow.AddBookNote(books[id].bookID);
            AchievementManager.Instance.Achievement_UnlockBook(id);
        }
    }

    /// <summary>
    /// Chinese, English and Japan map to name, name_en and name_jp; any other language returns
    /// null.
    /// </summary>
    public string GetName(int id)
    {
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            return books[id].name;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            return books[id].name_en;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            return books[id].name_jp;
        }
        return null;
    }

    public string GetContent(int id)
    {
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            return books[id].content;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            return books[id].content_en;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            return books[id].content_jp;
        }
        return null;
    }
}
[System.Serializable]
public class Book
{
    public int bookID;
    public string name = String.Empty;
    public bool isEnable;
    public string name_en = String.Empty;
    public string name_jp = String.Empty;
    public string content = String.Empty;
    public string content_en = String.Empty;
    public string content_jp = String.Empty;

    public Book()
    {

    }
}
