/*
 * Condition on an environment variable. With a null expected value it only tests that the variable
 * is set. Otherwise the current value must equal the expected one ignoring case, so expected "on"
 * matches "ON", and an unset variable fails.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
    using System;

    public sealed class EnvVarExistsConditionAttribute : Attribute, ICondition
    {
        private string m_varName;
        private string m_varValue;

        public EnvVarExistsConditionAttribute(string varName, string varValue) {
            m_varName = varName;
            m_varValue = varValue;
        }

        public bool Evaluate() {

            string cpEnvVal = System.Environment.GetEnvironmentVariable(m_varName);

            if (null == m_varValue)
                return (null != cpEnvVal);

            if (null != cpEnvVal)
            {
                return (0 == (String.Compare(cpEnvVal, m_varValue, StringComparison.CurrentCultureIgnoreCase)));
            }

            return false;
        }
    }
}
