/*
 * Carries one audit result together with the company's registration number, name and operator name
 * and the start and end times of its handling. All of these are plain get/set properties with no
 * validation.
 */
namespace ZJServer
{
    using System;

    /// <summary>
    /// Marking the class [Serializable] lets serializers that honor the attribute, such as
    /// BinaryFormatter, write its private backing fields.
    /// </summary>
    [Serializable]
    public class GAAuditInfo
    {
        /// <summary>
        /// Both times start at the fixed date parsed from the literal rather than at
        /// DateTime.MinValue or the current time, so an unset time can only be detected by
        /// comparing against that date. Nothing checks that handleEndTime is not earlier than
        /// handleStartTime.
        /// </summary>
        private System.DateTime _handleEndTime = System.DateTime.Parse("1888-01-01 00:00:00");
        private System.DateTime _handleStartTime = System.DateTime.Parse("1888-01-01 00:00:00");
        private string _auditResult = string.Empty;
        private string _corpName = string.Empty;
        private string _operName = string.Empty;
        private string _regNo = string.Empty;

        public string auditResult
        {
            get
            {
                return _auditResult;
            }
            set
            {
                _auditResult = value;
            }
        }

        public string regNo
        {
            get
            {
                return _regNo;
            }
            set
            {
                _regNo = value;
            }
        }

        public string corpName
        {
            get
            {
                return _corpName;
            }
            set
            {
                _corpName = value;
            }
        }

        public string operName
        {
            get
            {
                return _operName;
            }
            set
            {
                _operName = value;
            }
        }

        public System.DateTime handleStartTime
        {
            get
            {
                return _handleStartTime;
            }
            set
            {
                _handleStartTime = value;
            }
        }

        public System.DateTime handleEndTime
        {
            get
            {
                return _handleEndTime;
            }
            set
            {
                _handleEndTime = value;
            }
        }
    }
}
