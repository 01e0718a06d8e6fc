/*
 * Reports the machine's IPv4 addresses and a processor identifier built from text descriptions
 * rather than a direct CPUID call. Ips walks the network interfaces again on every read. CpuId
 * reads /proc/cpuinfo when it exists, otherwise the PROCESSOR_IDENTIFIER environment variable. It
 * extracts family, model, stepping and flag names with regexes through Field, then packs them into
 * the CPUID EAX signature and EDX feature-bit layouts and prints them as hex. Instance hands out
 * one lazily created shared object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Elderel.Security.Information
{
    /// <summary>
    /// 本机信息：IP 地址与处理器标识，取自网卡与处理器描述（不用 WMI）
    /// </summary>
    public class ComputerInfo
    {
        private static ComputerInfo _instance;

        /// <summary>
        /// EDX 特征位 0..31 在 /proc/cpuinfo 中的名称，空为保留位
        /// </summary>
        private static readonly string[] EdxFlags = {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };

        public static ComputerInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ComputerInfo();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 已启用网卡的 IPv4 地址（不含回环地址），每次读取时重新获取
        /// </summary>
        public IList<string> Ips
        {
            get
            {
                List<string> ips = new List<string>();
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Interfaces that are not up, and loopback interfaces, contribute no
                    // addresses.
                    if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        continue;
                    foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                    {
                        // Only IPv4 addresses are taken, and the Contains check keeps an address
                        // once even if two interfaces report it.
                        if (ua.Address.AddressFamily == AddressFamily.InterNetwork && !ips.Contains(ua.Address.ToString()))
                            ips.Add(ua.Address.ToString());
                    }
                }
                return ips;
            }
        }

        /// <summary>
        /// 处理器标识：16 位十六进制，前 8 位为 CPUID 特征位(EDX)，后 8 位为处理器签名(EAX)，
        /// 由处理器的 family/model/stepping 与特征标志算出
        /// </summary>
        public string CpuId
        {
            get
            {
                // When neither source exists, every field reads 0 and the result is sixteen zeros.
                string text = File.Exists("/proc/cpuinfo") ? File.ReadAllText("/proc/cpuinfo")
                    : (Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? string.Empty);
                // The alternatives cover the "cpu family : N" line of /proc/cpuinfo and the
                // "Family N" wording of the environment variable.
                int family = Field(text, @"(?:cpu family\s*:|Family)\s*(\d+)");
                // With Multiline, ^ anchors to a line start and the colon must follow "model"
                // directly, so the "model name" line is not taken.
                int model = Field(text, @"(?:^model\s*:|Model)\s*(\d+)");
                int stepping = Field(text, @"(?:stepping\s*:|Stepping)\s*(\d+)");
                // For example, family 6, model 158 (0x9E) and stepping 10 give 0xA | 0xE<<4 |
                // 0x9<<16 = 0x906EA before the family is added.
                uint eax = (uint)(stepping & 0xF) | (uint)(model & 0xF) << 4 | (uint)(model >> 4 & 0xF) << 16;
                // Families above 15 put 15 in bits 8–11 and the excess in bits 20–27; for example,
                // family 23 adds 0xF00 | 0x800000. Otherwise the family goes straight into bits
                // 8–11, so 6 adds 0x600.
                eax |= family > 15 ? 15u << 8 | (uint)(family - 15 & 0xFF) << 20 : (uint)family << 8;
                uint edx = 0;
                Match flags = Regex.Match(text, @"^flags\s*:(.*)$", RegexOptions.Multiline);
                List<string> names = new List<string>(flags.Groups[1].Value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                for (int i = 0; i < EdxFlags.Length; i++)
                {
                    // Bit i is set when the name at index i appears; for example, "fpu" and "sse2"
                    // alone give bits 0 and 26, i.e. 0x04000001. Reserved slots are never set.
                    if (EdxFlags[i] != "" && names.Contains(EdxFlags[i]))
                        edx |= 1u << i;
                }
                // EDX comes first, then EAX, each as 8 uppercase hex digits.
                return edx.ToString("X8") + eax.ToString("X8");
            }
        }

        private static int Field(string text, string pattern)
        {
            Match m = Regex.Match(text, pattern, RegexOptions.Multiline);
            // A pattern that does not match yields 0 instead of throwing.
            return m.Success ? int.Parse(m.Groups[1].Value) : 0;
        }
    }
}
