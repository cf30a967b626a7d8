/*
 * Checks text meant for online names and messages. It finds and strips characters that UTF-8 can't
 * write in one byte, and tests the text against two word lists.
 */
using UnityEngine;

using System.Text;

public static class FailedWordsChecker {

    /** オンラインに出す名前・メッセージに使えない言葉（英語） */
    static readonly string[] ngWords_English = { "fuck", "shit", "bitch", "asshole", "pussy", "porn" };
    /** オンラインに出す名前・メッセージに使えない言葉（日本語） */
    static readonly string[] ngWords_Japanese = { "死ね", "殺す", "バカ", "ばか", "アホ", "クソ", "うんこ" };

    /** 1バイトで表せない文字（半角英数記号以外）が入っているかチェック */
    public static bool isThereMultibyteCharacter (string text){

        // UTF-8 writes each ASCII char in one byte and any other UTF-16 unit in two or more, so
        // the counts differ exactly when a non-ASCII char is present. Example: "aあ" has length 2
        // but takes 4 bytes.
        return Encoding.UTF8.GetByteCount (text) != text.Length;

    }

    /** 1バイトで表せない文字を取り除く */
    public static string deleteTheMultibyteCharacter (string text){

        StringBuilder answer = new StringBuilder ();

        foreach (char c in text) {
            // Each char is tested on its own, so both halves of a surrogate pair are removed.
            if (!isThereMultibyteCharacter (c.ToString ())) {
                answer.Append (c);
            }
        }

        return answer.ToString ();

    }

    /** 使えない言葉が入っていなければtrue（英語・日本語のどちらをチェックするか指定、大文字小文字は区別しない） */
    public static bool isSafeWords (string text, bool isCheckEnglish, bool isCheckJapanese){

        // Lowering the text first makes the English check ignore case. The match is a substring
        // test, so a listed word inside a longer word also fails.
        string lowerText = text.ToLower ();

        if (isCheckEnglish && isContainsAny (lowerText, ngWords_English)) {
            return false;
        }
        if (isCheckJapanese && isContainsAny (lowerText, ngWords_Japanese)) {
            return false;
        }

        return true;

    }

    static bool isContainsAny (string text, string[] words){

        foreach (string word in words) {
            if (text.Contains (word)) {
                return true;
            }
        }

        return false;

    }
}
