/*
 * One SmjerId and Smjer paired with two parallel lists of ids and names, which the class does not
 * keep in step.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.MetodskeJedinice
{
    public class MetodskaJedinicaSmjer
    {
        public Int32 SmjerId { get; set; }
        public String Smjer { get; set; }
        public List<Int32> MetodskeJediniceId { get; set; }
        public List<String> MetodskeJedinice { get; set; }
    }
}
