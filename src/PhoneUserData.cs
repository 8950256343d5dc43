/*
 * Wraps one contact-list row, holding either a user record or a single index letter.
 */
using UnityEngine;

public class PhoneUserData
{
    public UserVO data;

    public char initial;
    
    public PhoneUserData(char c)
    {
        //不能转成大写
        if (c >= 'A' && c <= 'Z')
        {
            initial = c;
        }
        else
        {
            initial = '#';
        }
    }
    
    public PhoneUserData(UserVO vo)
    {
        data = vo;
    }
    

}
