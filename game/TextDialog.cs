/*
 * Carries one line of dialogue: which character speaks, the text, an optional callback taking an
 * int, and a list of answer options built up with AddOption.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextDialog
{
    public int characterIndex;
    public string text;
    public System.Action<int> onComplete;
    public List<TextDialogOption> options;

    public TextDialog(int characterIndex, string text, System.Action<int> onComplete)
    {
        this.characterIndex = characterIndex;
        this.text = text;
        this.onComplete = onComplete;
        // Each constructor creates an empty option list, so AddOption never meets null.
        options = new List<TextDialogOption>();
    }

    public TextDialog(int characterIndex, string text)
    {
        this.characterIndex = characterIndex;
        this.text = text;
        this.onComplete = null;
        options = new List<TextDialogOption>();
    }

    /// <summary>
    /// Uses character index 0 and no callback.
    /// </summary>
    public TextDialog(string text)
    {
        this.characterIndex = 0;
        this.text = text;
        this.onComplete = null;
        options = new List<TextDialogOption>();
    }

    /// <summary>
    /// Returns the same dialog so that calls chain; for example, new
    /// TextDialog("Hi").AddOption("Yes").AddOption("No") ends with two options.
    /// </summary>
    public TextDialog AddOption(string text)
    {
        options.Add(new TextDialogOption(text));
        return this;
    }
}
