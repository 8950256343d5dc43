/*
 * Trims an InputField's text so its counted size stays within BYTE_LIMIT, rewriting the field on
 * every change and at end of edit, then passing the trimmed text to subscribers of
 * onChangeValueCallBack or onEndEditCallBack. Awake must run first, since it finds the InputField
 * and hooks both of its events. GetCodingResult cuts the text to at most BYTE_LIMIT + 1 characters
 * and hands it to one counting method chosen by comparing Encoding.Default with ASCII, Unicode and
 * GB2312. Each counter walks the characters, charging 1 for a narrow one and 2 for a wide one, and
 * stops before the first character that would pass the limit.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class CheckCodingFormat : MonoBehaviour
{
    public delegate void CallBackInputContent(string content);

    private CallBackInputContent _onChangeValueCallBack;
    private CallBackInputContent _onEndEditCallBack;
    private InputField inputField;

    /// <summary>
    /// Budget in counted units, where a wide character costs 2; codingType is passed to
    /// GetCodingResult, which picks its counter from Encoding.Default instead.
    /// </summary>
    public int BYTE_LIMIT = 10;
    public CodingType codingType = CodingType.UTF8;

    public event CallBackInputContent onChangeValueCallBack
    {
        // Lock-free add: re-reads the delegate and retries the CompareExchange until no other
        // thread replaced it between the read and the swap, so concurrent subscriptions are not
        // lost.
        add
        {
            var called = _onChangeValueCallBack;
            CallBackInputContent comparand;
            do
            {
                comparand = called;
                called = Interlocked.CompareExchange(ref _onChangeValueCallBack, (CallBackInputContent)Delegate.Combine(comparand, value), comparand);
            } while ((object)called != comparand);
        }
        remove
        {
            var called = _onChangeValueCallBack;
            CallBackInputContent comparand;
            do
            {
                comparand = called;
                called = Interlocked.CompareExchange(ref _onChangeValueCallBack, (CallBackInputContent)Delegate.Remove(comparand, value), comparand);
            } while ((object)called != comparand);
        }
    }

    public event CallBackInputContent onEndEditCallBack
    {
        add
        {
            var called = _onEndEditCallBack;
            CallBackInputContent comparand;
            do
            {
                comparand = called;
                called = Interlocked.CompareExchange(ref _onEndEditCallBack, (CallBackInputContent)Delegate.Combine(comparand, value), comparand);
            } while ((object)called != comparand);
        }
        remove
        {
            var called = _onEndEditCallBack;
            CallBackInputContent comparand;
            do
            {
                comparand = called;
                called = Interlocked.CompareExchange(ref _onEndEditCallBack, (CallBackInputContent)Delegate.Remove(comparand, value), comparand);
            } while ((object)called != comparand);
        }
    }

    private void Awake()
    {
        // Needs an InputField on the same GameObject, or the AddListener calls below run on null.
        inputField = transform.GetComponent<InputField>();
        inputField.onValueChanged.AddListener(OnChangedValue);
        inputField.onEndEdit.AddListener(OnEndEdit);
    }

    private void OnChangedValue(string value)
    {
        // The incoming value is dropped and the trimmed text recomputed from inputField.text, then
        // written back so the field never shows more than the limit.
        value = GetCodingResult(codingType);
        inputField.text = value;
        if (_onChangeValueCallBack != null)
        {
            _onChangeValueCallBack(value);
        }
    }

    private void OnEndEdit(string value)
    {
        value = GetCodingResult(codingType);
        inputField.text = value;
        if (_onEndEditCallBack != null)
        {
            _onEndEditCallBack(value);
        }
    }

    public string GetCodingResult(CodingType checkType)
    {
        string result = "";
        // BYTE_LIMIT + 1 characters are enough, since in the UTF8, GB and ASCII counters every
        // character costs at least 1, so the extra character always trips the limit.
        string temp = inputField.text.Substring(0, inputField.text.Length < (BYTE_LIMIT + 1) ? inputField.text.Length : (BYTE_LIMIT + 1));
        System.Text.Encoding currEncodingType = System.Text.Encoding.Default;
        System.Text.Encoding GB2312 = System.Text.Encoding.GetEncoding("GB2312");
        if (currEncodingType == System.Text.Encoding.ASCII)
        {
            result = CodingByASCII(temp);
        }
        else if (currEncodingType == System.Text.Encoding.Unicode)
        {
            result = CodingByUnicode(temp);
        }
        else if (currEncodingType == GB2312)
        {
            result = CodingByGB(temp);
        }
        else
        {
            result = CodingByUTF8(temp);
        }
        return result;
    }

    private string CodingByUTF8(string temp)
    {
        string result = "";
        int totalByteCount = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            string tempChar = temp.Substring(i, 1);
            // Example with BYTE_LIMIT 3 and "ab中": a and b cost 1 each, 中 takes 3 UTF-8 bytes and
            // so costs 2, the total reaches 4 and the loop stops, returning "ab".
            if (System.Text.Encoding.UTF8.GetByteCount(tempChar) <= 1)//算汉字或其他占用空间大的字字节数
            {
                totalByteCount += 1;
            }
            else
            {
                totalByteCount += 2;
            }
            if (totalByteCount > BYTE_LIMIT)
            {
                break;//超出限制，跳出循环体
            }
            result += tempChar;
        }
        return result;
    }

    private string CodingByUnicode(string temp)
    {
        string result = "";
        int totalByteCount = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            string tempChar = temp.Substring(i, 1);
            byte[] s = System.Text.Encoding.Unicode.GetBytes(tempChar);
            // A one-character UTF-16 string gives two little-endian bytes; a zero high byte means
            // a code point below 256, counted as 1, anything else as 2.
            if (s.Length == 2)//输入为汉字或其他特殊字符时
            {
                if (s[1] == 0)//字符
                {
                    totalByteCount += 1;
                }
                else//汉字
                {
                    totalByteCount += 2;
                }
            }
            if (totalByteCount > BYTE_LIMIT)
            {
                break;//超出限制，跳出循环体
            }
            result += tempChar;
        }
        return result;
    }

    private string CodingByGB(string temp)
    {
        string result = "";
        int totalByteCount = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            string tempChar = temp.Substring(i, 1);
            // Uses the default encoding's byte length directly: 1 byte costs 1, any longer
            // sequence costs 2.
            byte[] s = System.Text.Encoding.Default.GetBytes(tempChar);
            if (s.Length == 1)
            {
                totalByteCount += 1;
            }
            else
            {
                totalByteCount += 2;
            }
            if (totalByteCount > BYTE_LIMIT)
            {
                break;//超出限制，跳出循环体
            }
            result += tempChar;
        }
        return result;
    }

    private string CodingByASCII(string temp)
    {
        byte[] _byteArray = System.Text.Encoding.ASCII.GetBytes(temp);
        string result = "";
        int byteCount = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            // ASCII encoding turns each character outside ASCII into '?', byte 63, so a 63 here
            // marks a wide character; a literal '?' in the text is charged 2 as well.
            if (_byteArray[i] == 63)//63 汉字或其他字符占用空间为2,63为ASCII的"?"
            {
                byteCount += 2;
            }
            else  //其他ASCII字符占用空间为1
            {
                byteCount += 1;
            }
            if (byteCount <= BYTE_LIMIT)
            {
                result += temp.Substring(i, 1);
            }
            else if (byteCount > BYTE_LIMIT)
            {
                break;
            }
        }
        // When the whole cut text fits, it is returned as is, which matches the accumulated
        // result.
        if (byteCount <= BYTE_LIMIT)
        {
            result = temp;
        }
        return result;
    }
}
