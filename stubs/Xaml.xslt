<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in for the phone's XAML build: writes the partial class of one .xaml. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text"/>
  <xsl:param name="uri"/>

  <xsl:template match="/*">
    <xsl:text>// Generated from the XAML by stubs/Xaml.xslt.&#10;namespace </xsl:text>
    <xsl:value-of select="substring-before(@x:Class, '.')"/>
    <xsl:text>&#10;{&#10;    partial class </xsl:text>
    <xsl:value-of select="substring-after(@x:Class, '.')"/>
    <xsl:text>&#10;    {&#10;</xsl:text>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:text>        internal </xsl:text>
      <xsl:apply-templates select="." mode="type"/>
      <xsl:value-of select="concat(' ', @x:Name, ';&#10;')"/>
    </xsl:for-each>
    <xsl:text>&#10;        public void InitializeComponent()&#10;        {&#10;</xsl:text>
    <xsl:value-of select="concat('            System.Windows.Application.LoadComponent(this, new System.Uri(&quot;', $uri, '&quot;, System.UriKind.Relative));&#10;')"/>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:value-of select="concat('            ', @x:Name, ' = (')"/>
      <xsl:apply-templates select="." mode="type"/>
      <xsl:value-of select="concat(')FindName(&quot;', @x:Name, '&quot;);&#10;')"/>
    </xsl:for-each>
    <xsl:text>        }&#10;    }&#10;}&#10;</xsl:text>
  </xsl:template>

  <!-- The element's type: its clr-namespace, or for the presentation namespace System.Windows.Media
       for transforms and System.Windows.Controls for the rest, as the loader resolves them. -->
  <xsl:template match="*" mode="type">
    <xsl:choose>
      <xsl:when test="starts-with(namespace-uri(), 'clr-namespace:')">
        <xsl:value-of select="substring-before(substring-after(namespace-uri(), 'clr-namespace:'), ';')"/>
      </xsl:when>
      <xsl:when test="contains(local-name(), 'Transform')">System.Windows.Media</xsl:when>
      <xsl:otherwise>System.Windows.Controls</xsl:otherwise>
    </xsl:choose>
    <xsl:value-of select="concat('.', local-name())"/>
  </xsl:template>
</xsl:stylesheet>
