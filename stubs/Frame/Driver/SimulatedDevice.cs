// Stand-in for the field device behind the driver: it knows the parameter list of the data set
// and computes each reading from the clock, within the parameter's Min..Max (a sine per
// parameter), a choice value for parameters with Choices, a bit pattern for BitString and a text
// for STRING. No device or protocol is behind it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace StandInFrame.Driver
{
    public class SimulatedDevice
    {
        private readonly DateTime _started = DateTime.Now;
        private Dictionary<string, XElement> _parameters = new Dictionary<string, XElement>();

        /// <summary>The Ids of all parameters, in list order.</summary>
        public IEnumerable<string> ParameterIds
        {
            get { return _parameters.Keys.ToList(); }
        }

        /// <summary>Takes the parameters (Par elements at any depth) of a parameter list.</summary>
        public void Load(XElement parameterList)
        {
            var parameters = new Dictionary<string, XElement>();
            foreach (var par in parameterList.Descendants("Par"))
            {
                parameters[(string)par.Attribute("Id")] = par;
            }
            _parameters = parameters;
        }

        /// <summary>
        /// Reads the named parameters now: &lt;Monitoring&gt;&lt;Par Id Val Choices Scale/&gt;...&lt;/Monitoring&gt;.
        /// Unknown Ids are left out.
        /// </summary>
        public string Read(IEnumerable<string> ids)
        {
            double seconds = (DateTime.Now - _started).TotalSeconds;
            var answer = new XElement("Monitoring");
            foreach (var id in ids)
            {
                XElement par;
                if (id != null && _parameters.TryGetValue(id, out par))
                {
                    answer.Add(new XElement("Par",
                        new XAttribute("Id", id),
                        new XAttribute("Val", ComputeValue(par, seconds)),
                        new XAttribute("Choices", (string)par.Attribute("Choices") ?? string.Empty),
                        new XAttribute("Scale", (string)par.Attribute("Scale") ?? "1")));
                }
            }
            return answer.ToString(SaveOptions.DisableFormatting);
        }

        private string ComputeValue(XElement par, double seconds)
        {
            string id = (string)par.Attribute("Id");
            string type = ((string)par.Attribute("Type") ?? string.Empty).ToUpperInvariant();

            // Each parameter gets its own period (15..44 s) and phase, so the readings differ.
            int seed = id.Sum(c => (int)c);
            double period = 15 + seed % 30;
            double fraction = (Math.Sin(2 * Math.PI * seconds / period + seed) + 1) / 2;

            string[] choiceValues = ChoiceValues((string)par.Attribute("Choices"));
            if (choiceValues.Length > 0)
            {
                int index = Math.Min((int)(fraction * choiceValues.Length), choiceValues.Length - 1);
                return choiceValues[index];
            }

            if (type == "BITSTRING")
            {
                int size = int.Parse((string)par.Attribute("Size"), CultureInfo.InvariantCulture);
                double max = Math.Pow(2, size) - 1;
                return ((long)Math.Round(fraction * max)).ToString(CultureInfo.InvariantCulture);
            }

            if (type == "STRING")
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} {1:hh\\:mm\\:ss}",
                    (string)par.Attribute("DefVal"), TimeSpan.FromSeconds((int)seconds));
            }

            double min = double.Parse((string)par.Attribute("Min"), CultureInfo.InvariantCulture);
            double maxValue = double.Parse((string)par.Attribute("Max"), CultureInfo.InvariantCulture);
            double value = min + fraction * (maxValue - min);
            if (type == "REAL" || type == "LREAL")
            {
                return value.ToString("0.###", CultureInfo.InvariantCulture);
            }
            return ((long)Math.Round(value)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The values of a Choices text "{label1:label2}{value1:value2}"; none when empty.</summary>
        private static string[] ChoiceValues(string choices)
        {
            if (string.IsNullOrWhiteSpace(choices))
            {
                return new string[0];
            }
            string[] groups = choices.Split(new[] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
            if (groups.Length < 2)
            {
                return new string[0];
            }
            return groups[1].Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
