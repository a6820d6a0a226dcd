/*
 * Holds one setting row: an application id, a field name and its value.
 */
namespace ServiceSRAPP.Model
{
    class App_Setting
    {
        public long id { get; set; }
        public byte app_id { get; set; }
        public string field { get; set; }
        public string field_value { get; set; }

    }
}
