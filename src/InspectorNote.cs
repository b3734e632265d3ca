/*
 * Two property attributes that carry inspector text: one holds a header plus an optional message,
 * the other holds only a message; both default the message to empty.
 */
using UnityEngine;

public class InspectorNoteAttribute : PropertyAttribute
{
    public readonly string header;
    public readonly string message;

    public InspectorNoteAttribute(string header, string message = "")
    {
        this.header = header;
        this.message = message;
    }
}

public class InspectorCommentAttribute : PropertyAttribute
{
    public readonly string message;

    public InspectorCommentAttribute(string message = "")
    {
        this.message = message;
    }
}
