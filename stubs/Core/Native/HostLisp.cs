// Stand-in for the host CAD's LISP interpreter, for an expression typed at the command prompt: it
// knows getvar, setvar and princ, over strings, numbers and nested calls. The document's LISP
// notifications are raised around the evaluation; an error cancels it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal static class HostLisp
{
    private sealed class LispError : Exception
    {
        public LispError(string message) : base(message) { }
    }

    /// <summary>
    /// Evaluates the expression in the document and prints its value, or the error.
    /// </summary>
    public static void Evaluate(HostDocument document, string text)
    {
        document.OnLispWillStart(text);
        object value;
        try
        {
            int position = 0;
            value = Eval(Read(text, ref position));
            SkipBlanks(text, ref position);
            if (position < text.Length)
            {
                throw new LispError("extra right paren on input");
            }
        }
        catch (LispError e)
        {
            HostCommandLine.Write("; error: " + e.Message);
            document.OnLispCancelled();
            return;
        }
        HostCommandLine.Write(Print(value));
        document.OnLispEnded();
    }

    private static void SkipBlanks(string text, ref int position)
    {
        while (position < text.Length && char.IsWhiteSpace(text[position]))
        {
            position++;
        }
    }

    /// <summary>
    /// A list (List of objects), a string, a number (double or int) or a symbol (Symbol).
    /// </summary>
    private static object Read(string text, ref int position)
    {
        SkipBlanks(text, ref position);
        if (position >= text.Length)
        {
            throw new LispError("malformed list on input");
        }
        char c = text[position];
        if (c == '(')
        {
            position++;
            List<object> list = new List<object>();
            while (true)
            {
                SkipBlanks(text, ref position);
                if (position >= text.Length)
                {
                    throw new LispError("malformed list on input");
                }
                if (text[position] == ')')
                {
                    position++;
                    return list;
                }
                list.Add(Read(text, ref position));
            }
        }
        if (c == ')')
        {
            throw new LispError("extra right paren on input");
        }
        if (c == '"')
        {
            StringBuilder builder = new StringBuilder();
            position++;
            while (position < text.Length && text[position] != '"')
            {
                // A backslash keeps only the character after it, so "\n" reads as the letter n and
                // "\\" as one backslash; the host's LISP turns \n, \t, \r and \e into control
                // characters and reads \nnn as an octal code.
                if (text[position] == '\\' && position + 1 < text.Length)
                {
                    position++;
                }
                builder.Append(text[position++]);
            }
            if (position >= text.Length)
            {
                throw new LispError("malformed string on input");
            }
            position++;
            return builder.ToString();
        }
        // A leading quote mark is not a reader macro here: 'X is read as one symbol named 'X and
        // so evaluates to nil, whereas the host's LISP reads 'X as (quote X).
        int start = position;
        while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '(' && text[position] != ')')
        {
            position++;
        }
        string atom = text.Substring(start, position - start);
        int integer;
        if (int.TryParse(atom, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
        {
            return integer;
        }
        double real;
        if (double.TryParse(atom, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
        {
            return real;
        }
        return new Symbol(atom.ToUpperInvariant());
    }

    private sealed class Symbol
    {
        public readonly string Name;
        public Symbol(string name) { Name = name; }
    }

    private static object Eval(object form)
    {
        List<object> list = form as List<object>;
        if (list == null)
        {
            Symbol symbol = form as Symbol;
            if (symbol != null)
            {
                // Only T has a value; every other symbol, PI included, evaluates to nil in this
                // stub, whereas the host's LISP gives predefined and set symbols their values.
                return symbol.Name == "T" ? (object)symbol : null;
            }
            return form;
        }
        if (list.Count == 0)
        {
            return null;
        }
        Symbol function = list[0] as Symbol;
        if (function == null)
        {
            throw new LispError("bad function: " + Print(list[0]));
        }
        object[] args = new object[list.Count - 1];
        for (int i = 0; i < args.Length; i++)
        {
            args[i] = Eval(list[i + 1]);
        }
        switch (function.Name)
        {
            case "GETVAR":
                {
                    object value;
                    return HostSystemVariables.TryGet(Text(args, 0), out value) ? Lisp(value) : null;
                }
            case "SETVAR":
                {
                    string name = Text(args, 0);
                    object value = Argument(args, 1);
                    try
                    {
                        if (!HostSystemVariables.Set(name, value))
                        {
                            throw new LispError("Variable setting rejected: " + Print(name) + " " + Print(value));
                        }
                    }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                    {
                        throw new LispError("Variable setting rejected: " + Print(name) + " " + Print(value));
                    }
                    return value;
                }
            case "PRINC":
                {
                    object value = args.Length == 0 ? null : args[0];
                    if (args.Length > 0)
                    {
                        HostCommandLine.Write(value is string ? (string)value : Print(value));
                    }
                    return value;
                }
        }
        throw new LispError("no function definition: " + function.Name);
    }

    private static object Argument(object[] args, int index)
    {
        if (index >= args.Length)
        {
            throw new LispError("too few arguments");
        }
        return args[index];
    }

    private static string Text(object[] args, int index)
    {
        string text = Argument(args, index) as string;
        if (text == null)
        {
            throw new LispError("bad argument type: stringp " + Print(args[index]));
        }
        return text;
    }

    private static object Lisp(object value)
    {
        if (value is short || value is int)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
        return value;
    }

    private static string Print(object value)
    {
        if (value == null)
        {
            return "nil";
        }
        if (value is Symbol)
        {
            return ((Symbol)value).Name;
        }
        if (value is string)
        {
            return "\"" + ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
        if (value is double)
        {
            return ((double)value).ToString("0.0#####", CultureInfo.InvariantCulture);
        }
        List<object> list = value as List<object>;
        if (list != null)
        {
            return "(" + string.Join(" ", list.ConvertAll(Print)) + ")";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
